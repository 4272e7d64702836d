using System;
using System.Collections.Generic;
using System.Drawing;

namespace SyvaRex.Client.Common.Presentation.Printing
{
    /// <summary>
    /// Lays a tall drawing out on pages of a fixed height. Drawing happens in units: a unit that
    /// would be cut by the end of a page is moved as a whole to the next page, and everything
    /// drawn later moves down with it. The drawing operations are kept per page and replayed on
    /// the graphics of each printed page.
    /// </summary>
    public class MultiPageManagement
    {
        private readonly float _PageHeight;
        private readonly Graphics _MeasureGraphics;
        private readonly List<List<Action<Graphics>>> _Pages = new List<List<Action<Graphics>>>();

        /// <summary>
        /// The space added so far in front of moved units.
        /// </summary>
        private float _Shift;

        public MultiPageManagement(float pageHeight, Graphics measureGraphics)
        {
            _PageHeight = pageHeight;
            _MeasureGraphics = measureGraphics;
        }

        public int PageCount
        {
            get { return Math.Max(1, _Pages.Count); }
        }

        /// <summary>
        /// Starts a unit of the given height at y; returns the space added in front of it to move
        /// it to the next page (0 when it fits where it is, or when it is higher than a page).
        /// </summary>
        public float BeginPrintUnit(float y, float height)
        {
            float top = y + _Shift;
            int startPage = (int)(top / _PageHeight);
            int endPage = (int)((top + height) / _PageHeight);
            float added = 0;
            if (startPage != endPage && height <= _PageHeight)
            {
                added = (startPage + 1) * _PageHeight - top;
                _Shift += added;
            }
            return added;
        }

        public void EndPrintUnit()
        {
        }

        public float FontHeight(Font font)
        {
            return font.GetHeight(_MeasureGraphics);
        }

        public void DrawString(string text, Font font, Brush brush, float x, float y, float width, float height)
        {
            float localY = LocalY(y);
            Add(y, g => g.DrawString(text, font, brush, new RectangleF(x, localY, width, height)));
        }

        public void DrawString(string text, Font font, Brush brush, float x, float y, float width, float height,
                               StringAlignment alignment)
        {
            float localY = LocalY(y);
            Add(y, g =>
            {
                using (StringFormat format = new StringFormat { Alignment = alignment, LineAlignment = StringAlignment.Center })
                {
                    g.DrawString(text, font, brush, new RectangleF(x, localY, width, height), format);
                }
            });
        }

        public void DrawLines(Pen pen, float x1, float y1, float x2, float y2)
        {
            float localY = LocalY(y1);
            Add(y1, g => g.DrawLine(pen, x1, localY, x2, localY + (y2 - y1)));
        }

        public void DrawFrame(Pen pen, float x, float y, float width, float height)
        {
            float localY = LocalY(y);
            Add(y, g => g.DrawRectangle(pen, x, localY, width, height));
        }

        /// <summary>
        /// Replays the drawing of the page (counted from 0).
        /// </summary>
        public void PrintPage(int page, Graphics graphics)
        {
            if (page < _Pages.Count)
            {
                foreach (Action<Graphics> draw in _Pages[page])
                {
                    draw(graphics);
                }
            }
        }

        private int PageOf(float y)
        {
            return (int)((y + _Shift) / _PageHeight);
        }

        private float LocalY(float y)
        {
            return y + _Shift - PageOf(y) * _PageHeight;
        }

        private void Add(float y, Action<Graphics> draw)
        {
            int page = PageOf(y);
            while (_Pages.Count <= page)
            {
                _Pages.Add(new List<Action<Graphics>>());
            }
            _Pages[page].Add(draw);
        }
    }
}
