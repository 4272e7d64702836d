// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Prints a table (column headers, rows, group captions) with
// System.Drawing.Printing.PrintDocument, page by page, and shows it in a PrintPreviewDialog (or,
// where no printer is installed, in a TablePreviewForm of the pages it draws itself).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    public class TablePrintDocument : PrintDocument
    {
        private readonly TableData _Table;
        private int _NextRow;
        private int _PageNumber;

        public TablePrintDocument(TableData table)
        {
            _Table = table;
            DocumentName = string.IsNullOrEmpty(table.Title) ? "Table" : table.Title;
            Font = new Font(FontFamily.GenericSansSerif, 8.5f);
        }

        public Font Font { get; set; }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            _NextRow = 0;
            _PageNumber = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            _PageNumber++;
            Graphics g = e.Graphics;
            Rectangle area = e.MarginBounds;
            float y = area.Top;
            float lineHeight = Font.GetHeight(g) + 4;
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                if (_PageNumber == 1 && !string.IsNullOrEmpty(_Table.Title))
                {
                    using (Font titleFont = new Font(Font.FontFamily, Font.Size * 1.5f, FontStyle.Bold))
                    {
                        g.DrawString(_Table.Title, titleFont, Brushes.Black, area.Left, y);
                        y += titleFont.GetHeight(g) + 6;
                    }
                }
                float[] widths = ColumnWidths(area.Width);
                y = DrawCells(g, _Table.Captions, widths, area.Left, y, lineHeight, bold, true);
                while (_NextRow < _Table.Rows.Count)
                {
                    if (y + lineHeight > area.Bottom)
                        break;
                    TableRow row = _Table.Rows[_NextRow];
                    if (row.IsGroup)
                    {
                        RectangleF bounds = new RectangleF(area.Left + row.Level * 12, y, area.Width - row.Level * 12, lineHeight);
                        g.FillRectangle(Brushes.Gainsboro, bounds);
                        g.DrawString(row.GroupText, bold, Brushes.Black, bounds.X + 2, y + 2);
                        y += lineHeight;
                    }
                    else
                    {
                        y = DrawCells(g, row.Cells, widths, area.Left, y, lineHeight, Font, false);
                    }
                    _NextRow++;
                }
            }
            string footer = "Page " + _PageNumber;
            SizeF footerSize = g.MeasureString(footer, Font);
            g.DrawString(footer, Font, Brushes.Gray, area.Right - footerSize.Width, area.Bottom + 4);
            e.HasMorePages = _NextRow < _Table.Rows.Count;
        }

        private float[] ColumnWidths(int pageWidth)
        {
            int count = _Table.ColumnCount;
            float[] widths = new float[count];
            float total = 0;
            for (int i = 0; i < count; i++)
                total += _Table.Widths[i];
            for (int i = 0; i < count; i++)
                widths[i] = total <= 0 ? pageWidth / Math.Max(1, count) : _Table.Widths[i] * pageWidth / total;
            return widths;
        }

        /// <summary>
        /// The text, cut short with an ellipsis where it is wider than the cell.
        /// </summary>
        private static string Fit(Graphics g, string text, Font font, float width)
        {
            if (g.MeasureString(text, font).Width <= width)
                return text;
            while (text.Length > 0 && g.MeasureString(text + "\u2026", font).Width > width)
                text = text.Substring(0, text.Length - 1);
            return text + "\u2026";
        }

        private float DrawCells(Graphics g, System.Collections.Generic.IList<string> cells, float[] widths, float left, float y, float lineHeight, Font font, bool header)
        {
            float x = left;
            for (int i = 0; i < widths.Length; i++)
            {
                RectangleF bounds = new RectangleF(x, y, widths[i], lineHeight);
                if (header)
                    g.FillRectangle(Brushes.LightGray, bounds);
                g.DrawRectangle(Pens.DarkGray, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                string text = Fit(g, i < cells.Count ? cells[i] : string.Empty, font, bounds.Width - 4);
                SizeF size = g.MeasureString(text, font);
                HorizontalAlignment alignment = i < _Table.Alignments.Count ? _Table.Alignments[i] : HorizontalAlignment.Left;
                float textX = alignment == HorizontalAlignment.Right ? bounds.Right - 2 - size.Width
                    : alignment == HorizontalAlignment.Center ? bounds.X + (bounds.Width - size.Width) / 2 : bounds.X + 2;
                // Drawn at a point: mono's printing (libgdiplus on a PostScript surface) leaves out
                // text laid out in a rectangle.
                g.DrawString(text, font, Brushes.Black, textX, bounds.Y + (bounds.Height - size.Height) / 2);
                x += widths[i];
            }
            return y + lineHeight;
        }

        /// <summary>
        /// Shows the print preview dialog for the table. Like the vendor's preview it needs no
        /// printer: mono's preview dialog runs only for an installed (CUPS) printer, so without
        /// one the pages are drawn here and shown in a preview form of their own.
        /// </summary>
        public static void ShowPreview(TableData table, IWin32Window owner)
        {
            using (TablePrintDocument document = new TablePrintDocument(table))
            {
                if (PrinterSettings.InstalledPrinters.Count == 0)
                {
                    using (TablePreviewForm form = new TablePreviewForm(document.DocumentName, document.RenderPages()))
                        form.ShowDialog(owner);
                    return;
                }
                using (PrintPreviewDialog dialog = new PrintPreviewDialog())
                {
                    dialog.Document = document;
                    dialog.Width = 800;
                    dialog.Height = 600;
                    dialog.ShowDialog(owner);
                }
            }
        }

        /// <summary>
        /// Draws the pages as a printer would, on A4 pages at 100 dots per inch (the unit of
        /// printer coordinates) with one-inch margins.
        /// </summary>
        public IList<Bitmap> RenderPages()
        {
            const int width = 827, height = 1169, margin = 100;
            List<Bitmap> pages = new List<Bitmap>();
            OnBeginPrint(new PrintEventArgs());
            bool hasMorePages = true;
            while (hasMorePages)
            {
                Bitmap page = new Bitmap(width, height);
                page.SetResolution(100, 100);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(margin, margin, width - 2 * margin, height - 2 * margin),
                                                                  new Rectangle(0, 0, width, height), DefaultPageSettings);
                    OnPrintPage(e);
                    hasMorePages = e.HasMorePages;
                }
                pages.Add(page);
            }
            OnEndPrint(new PrintEventArgs());
            return pages;
        }

        /// <summary>
        /// Asks for a printer and prints the table.
        /// </summary>
        public static void PrintWithDialog(TableData table, IWin32Window owner)
        {
            using (TablePrintDocument document = new TablePrintDocument(table))
            using (PrintDialog dialog = new PrintDialog())
            {
                dialog.Document = document;
                dialog.UseEXDialog = true;
                if (dialog.ShowDialog(owner) == DialogResult.OK)
                    document.Print();
            }
        }
    }
}
