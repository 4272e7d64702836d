// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. XPaint draws text and backgrounds of an appearance with System.Drawing and
// TextRenderer, for the controls that paint their own elements.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Paint
{
    public static class XPaint
    {
        /// <summary>
        /// Fills the bounds with the appearance's back colour (or the default when it is not set).
        /// </summary>
        public static void FillBackground(Graphics graphics, AppearanceObject appearance, Rectangle bounds, Color defaultBackColor)
        {
            Color back = appearance == null ? defaultBackColor : appearance.GetBackColor(defaultBackColor);
            if (back.IsEmpty || back == Color.Transparent)
                return;
            using (SolidBrush brush = new SolidBrush(back))
                graphics.FillRectangle(brush, bounds);
        }

        /// <summary>
        /// Draws text with the appearance's font, colour and text options.
        /// </summary>
        public static void DrawString(Graphics graphics, string text, AppearanceObject appearance, Rectangle bounds,
            Font defaultFont, Color defaultForeColor, HorzAlignment defaultH, bool defaultWrap)
        {
            if (string.IsNullOrEmpty(text))
                return;
            Font font = appearance == null ? defaultFont : appearance.GetFont(defaultFont);
            Color fore = appearance == null ? defaultForeColor : appearance.GetForeColor(defaultForeColor);
            TextFormatFlags flags = appearance == null
                ? new AppearanceObject().TextOptions.GetTextFormatFlags(defaultH, VertAlignment.Center, defaultWrap)
                : appearance.TextOptions.GetTextFormatFlags(defaultH, VertAlignment.Center, defaultWrap);
            TextRenderer.DrawText(graphics, text, font, bounds, fore, flags);
        }

        /// <summary>
        /// Draws a one-pixel border in the given colour.
        /// </summary>
        public static void DrawBorder(Graphics graphics, Rectangle bounds, Color color)
        {
            using (Pen pen = new Pen(color))
                graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
        }
    }
}
