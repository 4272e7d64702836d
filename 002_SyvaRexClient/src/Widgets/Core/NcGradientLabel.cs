using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SyvaRex.Client.Widgets.Core
{
    /// <summary>
    /// A label whose background runs from BackColorBegin to BackColorEnd in the direction of
    /// GradientMode; text and image are drawn over it as by a plain label. Used for headers,
    /// footers and thin separator lines.
    /// </summary>
    public class NcGradientLabel : Label
    {
        private Color _BackColorBegin = SystemColors.Control;
        private Color _BackColorEnd = SystemColors.Control;
        private LinearGradientMode _GradientMode = LinearGradientMode.Horizontal;

        public NcGradientLabel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public NcGradientLabel(IContainer container)
            : this()
        {
            container.Add(this);
        }

        [Category("Appearance")]
        public Color BackColorBegin
        {
            get { return _BackColorBegin; }
            set
            {
                _BackColorBegin = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        public Color BackColorEnd
        {
            get { return _BackColorEnd; }
            set
            {
                _BackColorEnd = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        public LinearGradientMode GradientMode
        {
            get { return _GradientMode; }
            set
            {
                _GradientMode = value;
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }

            using (var brush = new LinearGradientBrush(bounds, _BackColorBegin, _BackColorEnd, _GradientMode))
            {
                e.Graphics.FillRectangle(brush, bounds);
            }
        }
    }
}
