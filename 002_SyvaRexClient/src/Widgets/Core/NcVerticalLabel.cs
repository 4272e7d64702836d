/*
 * A label that paints its own gradient background and then draws its image and text turned 90
 * degrees, so the text reads from top to bottom. The gradient runs from ActiveCaption to Control
 * by default, in the default LinearGradientMode, which is Horizontal. None of the property setters
 * trigger a repaint, so new values show only when the control is next painted.
 */
using System.Drawing;

namespace SyvaRex.Client.Widgets.Core
{
    public class NcVerticalLabel : System.Windows.Forms.Label
    {
        private Color _BackColorBegin;
        private Color _BackColorEnd;
        private System.Drawing.Drawing2D.LinearGradientMode _GradientMode;

        public NcVerticalLabel()
        {
            _BackColorBegin = System.Drawing.SystemColors.ActiveCaption;
            _BackColorEnd = SystemColors.Control;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // The gradient fills the whole control. Base OnPaint is never called, so all of the
            // label's usual drawing is replaced by this code.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, this.Width, this.Height); 
            System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, _BackColorBegin, _BackColorEnd, _GradientMode);
            e.Graphics.FillRectangle(brush, rect);
            brush.Dispose();
            System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(this.ForeColor);
            // After a 90-degree rotation, a point (x, y) lands on screen at (-y, x). So drawing at
            // y = -Width + Padding.Top puts the top of the text at screen x = Width - Padding.Top,
            // and the text runs downward. For example, Width 30 with Padding.Top 2 puts that edge
            // at x = 28.
            e.Graphics.RotateTransform(90);            
            if (this.Image != null)
            {
                // The image and the text use the same origin, so when both are set they are drawn
                // on top of each other.
                e.Graphics.DrawImage(this.Image, this.Padding.Left, -this.Width + this.Padding.Top);
            }
            e.Graphics.DrawString(this.Text, this.Font, b, this.Padding.Left,  -this.Width + this.Padding.Top);
            b.Dispose();
        }

        public Color BackColorBegin
        {
            get { return _BackColorBegin; }
            set { _BackColorBegin = value; }
        }

        public Color BackColorEnd
        {
            get { return _BackColorEnd; }
            set { _BackColorEnd = value; }
        }

        public System.Drawing.Drawing2D.LinearGradientMode GradientMode
        {
            get { return _GradientMode; }
            set { _GradientMode = value; }
        }
    }
}
