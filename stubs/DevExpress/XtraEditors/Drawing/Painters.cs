// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Painters draw editor values into grid cells with System.Drawing, TextRenderer and
// the WinForms ButtonRenderer / CheckBoxRenderer.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    /// <summary>
    /// Draws the display text of a value.
    /// </summary>
    public class BaseEditPainter
    {
        public virtual void Draw(Graphics graphics, BaseEditViewInfo info)
        {
            AppearanceObject appearance = info.PaintAppearance;
            Rectangle bounds = Rectangle.Inflate(info.Bounds, -2, 0);
            XPaint.DrawString(graphics, info.DisplayText, appearance, bounds, SystemFonts.DefaultFont,
                SystemColors.ControlText, info.DefaultHAlignment, false);
        }
    }

    public class TextEditPainter : BaseEditPainter
    {
    }

    /// <summary>
    /// Draws the text and, when the text part cannot be typed into (a column of command buttons),
    /// the buttons themselves.
    /// </summary>
    public class ButtonEditPainter : TextEditPainter
    {
        public override void Draw(Graphics graphics, BaseEditViewInfo info)
        {
            RepositoryItemButtonEdit item = info.Item as RepositoryItemButtonEdit;
            if (item == null || item.TextEditStyle == TextEditStyles.Standard)
            {
                base.Draw(graphics, info);
                return;
            }
            Rectangle textBounds = info.Bounds;
            int right = info.Bounds.Right;
            foreach (EditorButton button in item.Buttons)
            {
                if (!button.Visible)
                    continue;
                int width = EditorButtonPainter.GetButtonWidth(button, info.Bounds.Height);
                if (item.TextEditStyle == TextEditStyles.HideTextEditor && item.Buttons.Count == 1)
                    width = info.Bounds.Width;
                Rectangle buttonBounds = new Rectangle(right - width, info.Bounds.Y, width, info.Bounds.Height);
                EditorButtonPainter.DrawButton(graphics, buttonBounds, button, button.Enabled ? ObjectState.Normal : ObjectState.Disabled);
                right -= width;
            }
            textBounds.Width = Math.Max(0, right - textBounds.X);
            if (item.TextEditStyle == TextEditStyles.DisableTextEditor && textBounds.Width > 4)
            {
                BaseEditViewInfo textInfo = new BaseEditViewInfo(item);
                textInfo.EditValue = info.EditValue;
                textInfo.Bounds = textBounds;
                textInfo.PaintAppearance = info.PaintAppearance;
                base.Draw(graphics, textInfo);
            }
        }
    }

    public class HyperLinkEditPainter : ButtonEditPainter
    {
        public override void Draw(Graphics graphics, BaseEditViewInfo info)
        {
            string text = info.DisplayText;
            RepositoryItemHyperLinkEdit item = info.Item as RepositoryItemHyperLinkEdit;
            Rectangle bounds = Rectangle.Inflate(info.Bounds, -2, 0);
            if (item != null && item.Image != null)
            {
                Image image = item.Image;
                int size = Math.Min(image.Height, bounds.Height);
                Rectangle imageBounds = new Rectangle(bounds.X, bounds.Y + (bounds.Height - size) / 2, size * image.Width / Math.Max(1, image.Height), size);
                graphics.DrawImage(image, imageBounds);
                bounds.X += imageBounds.Width + 3;
                bounds.Width -= imageBounds.Width + 3;
            }
            if (string.IsNullOrEmpty(text))
                return;
            Font baseFont = info.PaintAppearance.GetFont(SystemFonts.DefaultFont);
            using (Font font = new Font(baseFont, baseFont.Style | FontStyle.Underline))
            {
                Color color = item != null && !item.LinkColor.IsEmpty ? item.LinkColor : Color.Blue;
                TextRenderer.DrawText(graphics, text, font, bounds, color,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
        }
    }

    public class CheckEditPainter : BaseEditPainter
    {
        public override void Draw(Graphics graphics, BaseEditViewInfo info)
        {
            CheckEditViewInfo checkInfo = info as CheckEditViewInfo;
            CheckState state = checkInfo == null ? CheckState.Unchecked : checkInfo.CheckState;
            Size glyph = new Size(13, 13);
            Point location = new Point(info.Bounds.X + (info.Bounds.Width - glyph.Width) / 2,
                info.Bounds.Y + (info.Bounds.Height - glyph.Height) / 2);
            CheckBoxState boxState = state == CheckState.Checked ? CheckBoxState.CheckedNormal
                : state == CheckState.Indeterminate ? CheckBoxState.MixedNormal : CheckBoxState.UncheckedNormal;
            CheckBoxRenderer.DrawCheckBox(graphics, location, boxState);
        }
    }

    public class PictureEditPainter : BaseEditPainter
    {
        public override void Draw(Graphics graphics, BaseEditViewInfo info)
        {
            PictureEditViewInfo pictureInfo = info as PictureEditViewInfo;
            Image image = pictureInfo == null ? null : pictureInfo.Image;
            if (image == null)
                return;
            Rectangle bounds = Rectangle.Inflate(info.Bounds, -1, -1);
            float scale = Math.Min((float)bounds.Width / image.Width, (float)bounds.Height / image.Height);
            if (scale > 1)
                scale = 1;
            int width = (int)(image.Width * scale);
            int height = (int)(image.Height * scale);
            graphics.DrawImage(image, bounds.X + (bounds.Width - width) / 2, bounds.Y + (bounds.Height - height) / 2, width, height);
        }
    }

    public class ProgressBarPainter : BaseEditPainter
    {
        public override void Draw(Graphics graphics, BaseEditViewInfo info)
        {
            ProgressBarViewInfo barInfo = info as ProgressBarViewInfo;
            double percent = barInfo == null ? 0 : barInfo.Percent;
            Rectangle bounds = Rectangle.Inflate(info.Bounds, -2, -2);
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            graphics.FillRectangle(SystemBrushes.Window, bounds);
            Rectangle filled = new Rectangle(bounds.X, bounds.Y, (int)(bounds.Width * percent), bounds.Height);
            graphics.FillRectangle(SystemBrushes.Highlight, filled);
            graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
        }
    }

    /// <summary>
    /// A button of a button editor as it is clicked or drawn.
    /// </summary>
    public class EditorButtonObjectInfoArgs : EventArgs
    {
        public EditorButtonObjectInfoArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButtonObjectInfoArgs(EditorButton button, Rectangle bounds, ObjectState state) : this(button)
        {
            Bounds = bounds;
            State = state;
        }

        public EditorButton Button { get; private set; }
        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
    }

    /// <summary>
    /// Draws editor buttons: a push button face from ButtonRenderer and the glyph of its kind.
    /// </summary>
    public static class EditorButtonPainter
    {
        public static int GetButtonWidth(EditorButton button, int height)
        {
            if (button.Width > 0)
                return button.Width;
            if (button.Kind == ButtonPredefines.Glyph)
            {
                if (button.Image != null)
                    return Math.Max(17, button.Image.Width + 6);
                if (!string.IsNullOrEmpty(button.Caption))
                    return TextRenderer.MeasureText(button.Caption, SystemFonts.DefaultFont).Width + 8;
            }
            return Math.Max(17, Math.Min(height, 20));
        }

        public static void DrawButton(Graphics graphics, Rectangle bounds, EditorButton button, ObjectState state)
        {
            PushButtonState face = (state & ObjectState.Disabled) != 0 ? PushButtonState.Disabled
                : (state & ObjectState.Pressed) != 0 ? PushButtonState.Pressed
                : (state & ObjectState.Hot) != 0 ? PushButtonState.Hot : PushButtonState.Normal;
            ButtonRenderer.DrawButton(graphics, bounds, face);
            Color color = face == PushButtonState.Disabled ? SystemColors.GrayText : SystemColors.ControlText;
            DrawGlyph(graphics, bounds, button, color, face == PushButtonState.Disabled);
        }

        private static void DrawGlyph(Graphics graphics, Rectangle bounds, EditorButton button, Color color, bool disabled)
        {
            Point c = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            SmoothingMode oldMode = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(color, 1.6f))
            using (SolidBrush brush = new SolidBrush(color))
            {
                switch (button.Kind)
                {
                    case ButtonPredefines.Combo:
                    case ButtonPredefines.DropDown:
                    case ButtonPredefines.Down:
                    case ButtonPredefines.SpinDown:
                        graphics.FillPolygon(brush, new[] { new Point(c.X - 4, c.Y - 2), new Point(c.X + 4, c.Y - 2), new Point(c.X, c.Y + 2) });
                        break;
                    case ButtonPredefines.Up:
                    case ButtonPredefines.SpinUp:
                        graphics.FillPolygon(brush, new[] { new Point(c.X - 4, c.Y + 2), new Point(c.X + 4, c.Y + 2), new Point(c.X, c.Y - 2) });
                        break;
                    case ButtonPredefines.Left:
                    case ButtonPredefines.SpinLeft:
                        graphics.FillPolygon(brush, new[] { new Point(c.X + 2, c.Y - 4), new Point(c.X + 2, c.Y + 4), new Point(c.X - 2, c.Y) });
                        break;
                    case ButtonPredefines.Right:
                    case ButtonPredefines.SpinRight:
                        graphics.FillPolygon(brush, new[] { new Point(c.X - 2, c.Y - 4), new Point(c.X - 2, c.Y + 4), new Point(c.X + 2, c.Y) });
                        break;
                    case ButtonPredefines.Ellipsis:
                        for (int i = -1; i <= 1; i++)
                            graphics.FillRectangle(brush, c.X + i * 4 - 1, c.Y + 2, 2, 2);
                        break;
                    case ButtonPredefines.Delete:
                    case ButtonPredefines.Close:
                    case ButtonPredefines.Clear:
                        graphics.DrawLine(pen, c.X - 3, c.Y - 3, c.X + 3, c.Y + 3);
                        graphics.DrawLine(pen, c.X + 3, c.Y - 3, c.X - 3, c.Y + 3);
                        break;
                    case ButtonPredefines.Plus:
                        graphics.DrawLine(pen, c.X - 4, c.Y, c.X + 4, c.Y);
                        graphics.DrawLine(pen, c.X, c.Y - 4, c.X, c.Y + 4);
                        break;
                    case ButtonPredefines.Minus:
                        graphics.DrawLine(pen, c.X - 4, c.Y, c.X + 4, c.Y);
                        break;
                    case ButtonPredefines.Search:
                        graphics.DrawEllipse(pen, c.X - 4, c.Y - 4, 6, 6);
                        graphics.DrawLine(pen, c.X + 1, c.Y + 1, c.X + 4, c.Y + 4);
                        break;
                    case ButtonPredefines.OK:
                        graphics.DrawLines(pen, new[] { new Point(c.X - 4, c.Y), new Point(c.X - 1, c.Y + 3), new Point(c.X + 4, c.Y - 3) });
                        break;
                    case ButtonPredefines.Undo:
                    case ButtonPredefines.Redo:
                        TextRenderer.DrawText(graphics, button.Kind == ButtonPredefines.Undo ? "\u21B6" : "\u21B7", SystemFonts.DefaultFont, bounds, color,
                            TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                        break;
                    default:
                        DrawImageOrCaption(graphics, bounds, button, color, disabled);
                        break;
                }
            }
            graphics.SmoothingMode = oldMode;
        }

        private static void DrawImageOrCaption(Graphics graphics, Rectangle bounds, EditorButton button, Color color, bool disabled)
        {
            if (button.Image != null)
            {
                Image image = button.Image;
                int width = Math.Min(image.Width, bounds.Width - 4);
                int height = Math.Min(image.Height, bounds.Height - 4);
                if (width <= 0 || height <= 0)
                    return;
                float scale = Math.Min((float)width / image.Width, (float)height / image.Height);
                Rectangle target = new Rectangle(bounds.X + (bounds.Width - (int)(image.Width * scale)) / 2,
                    bounds.Y + (bounds.Height - (int)(image.Height * scale)) / 2,
                    (int)(image.Width * scale), (int)(image.Height * scale));
                if (disabled)
                    ControlPaint.DrawImageDisabled(graphics, image, target.X, target.Y, SystemColors.Control);
                else
                    graphics.DrawImage(image, target);
            }
            else if (!string.IsNullOrEmpty(button.Caption))
            {
                TextRenderer.DrawText(graphics, button.Caption, SystemFonts.DefaultFont, bounds, color,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }
    }
}
