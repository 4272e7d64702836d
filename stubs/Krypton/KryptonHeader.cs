// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A title bar: a WinForms Control that paints a gradient bar in the colours of its scheme and
    /// style, with an image, the heading and the description on one line. With orientation Left or
    /// Right the whole content is turned on its side (a vertical bar); Bottom turns it upside
    /// down. It is clicked through the ordinary Click event.
    /// </summary>
    public class KryptonHeader : Control
    {
        private const int ContentPadding = 4;
        private const int ContentGap = 4;

        private readonly HeaderValues _Values;
        private readonly PaletteTripleRedirect _StateCommon;
        private PaletteMode _PaletteMode = PaletteMode.Global;
        private HeaderStyle _HeaderStyle = HeaderStyle.Primary;
        private VisualOrientation _Orientation = VisualOrientation.Top;
        private AutoSizeMode _AutoSizeMode = AutoSizeMode.GrowAndShrink;

        public KryptonHeader()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            _Values = new HeaderValues(this, OnContentChanged);
            _StateCommon = new PaletteTripleRedirect(OnContentChanged);
            base.AutoSize = true;
        }

        #region Properties

        public HeaderValues Values
        {
            get { return _Values; }
        }

        /// <summary>
        /// Fonts and image placement that apply in every state.
        /// </summary>
        public PaletteTripleRedirect StateCommon
        {
            get { return _StateCommon; }
        }

        public PaletteMode PaletteMode
        {
            get { return _PaletteMode; }
            set
            {
                _PaletteMode = value;
                Invalidate();
            }
        }

        public HeaderStyle HeaderStyle
        {
            get { return _HeaderStyle; }
            set
            {
                _HeaderStyle = value;
                OnContentChanged();
            }
        }

        public VisualOrientation Orientation
        {
            get { return _Orientation; }
            set
            {
                _Orientation = value;
                OnContentChanged();
            }
        }

        /// <summary>
        /// When true the header takes the size its content needs (see AutoSizeMode).
        /// </summary>
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set
            {
                base.AutoSize = value;
                ApplyAutoSize();
            }
        }

        /// <summary>
        /// GrowAndShrink fits the content exactly; GrowOnly never makes the header smaller.
        /// </summary>
        public AutoSizeMode AutoSizeMode
        {
            get { return _AutoSizeMode; }
            set
            {
                _AutoSizeMode = value;
                ApplyAutoSize();
            }
        }

        protected override Size DefaultSize
        {
            get { return new Size(200, 31); }
        }

        private bool IsVertical
        {
            get { return _Orientation == VisualOrientation.Left || _Orientation == VisualOrientation.Right; }
        }

        #endregion Properties

        #region Size

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size line = MeasureContent();
            return IsVertical ? new Size(line.Height, line.Width) : line;
        }

        /// <summary>
        /// The size of the content laid out on one horizontal line, padding included.
        /// </summary>
        private Size MeasureContent()
        {
            int width = 2 * ContentPadding;
            int height = 0;
            Image image = _Values.Image;
            if (image != null)
            {
                width += image.Width + ContentGap;
                height = image.Height;
            }
            bool ownHeading;
            Font headingFont = GetHeadingFont(out ownHeading);
            Size heading = TextRenderer.MeasureText(Text ?? "", headingFont);
            if (ownHeading)
            {
                headingFont.Dispose();
            }
            width += heading.Width;
            height = Math.Max(height, heading.Height);
            if (_Values.Description.Length > 0)
            {
                Size description = TextRenderer.MeasureText(_Values.Description, GetDescriptionFont());
                width += ContentGap + description.Width;
                height = Math.Max(height, description.Height);
            }
            return new Size(width, height + 2 * ContentPadding);
        }

        private void ApplyAutoSize()
        {
            if (!AutoSize || _Values == null || _StateCommon == null)
            {
                return;
            }
            Size preferred = GetPreferredSize(Size.Empty);
            if (_AutoSizeMode == AutoSizeMode.GrowOnly)
            {
                preferred = new Size(Math.Max(preferred.Width, Width), Math.Max(preferred.Height, Height));
            }
            Size = preferred;
        }

        #endregion Size

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            GraphicsState state = graphics.Save();
            try
            {
                // Turns the drawing so that the content is always laid out left to right on a
                // line running along the header, whatever its orientation.
                Size line = IsVertical ? new Size(Height, Width) : Size;
                switch (_Orientation)
                {
                    case VisualOrientation.Bottom:
                        graphics.TranslateTransform(Width, Height);
                        graphics.RotateTransform(180);
                        break;
                    case VisualOrientation.Right:
                        graphics.TranslateTransform(Width, 0);
                        graphics.RotateTransform(90);
                        break;
                    case VisualOrientation.Left:
                        graphics.TranslateTransform(0, Height);
                        graphics.RotateTransform(270);
                        break;
                }
                PaintContent(graphics, new Rectangle(Point.Empty, line));
            }
            finally
            {
                graphics.Restore(state);
            }
            base.OnPaint(e);
        }

        private void PaintContent(Graphics graphics, Rectangle bounds)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }
            HeaderColors colors = HeaderColors.For(_PaletteMode, _HeaderStyle);
            using (Brush back = new LinearGradientBrush(bounds, colors.Begin, colors.End, LinearGradientMode.Vertical))
            {
                graphics.FillRectangle(back, bounds);
            }
            using (Pen border = new Pen(colors.Border))
            {
                graphics.DrawRectangle(border, 0, 0, bounds.Width - 1, bounds.Height - 1);
            }

            int left = ContentPadding;
            int right = bounds.Width - ContentPadding;
            Image image = _Values.Image;
            if (image != null)
            {
                int imageTop = (bounds.Height - image.Height) / 2;
                switch (_StateCommon.Content.Image.ImageH)
                {
                    case PaletteRelativeAlign.Far:
                        graphics.DrawImage(image, right - image.Width, imageTop, image.Width, image.Height);
                        right -= image.Width + ContentGap;
                        break;
                    case PaletteRelativeAlign.Center:
                        graphics.DrawImage(image, (bounds.Width - image.Width) / 2, imageTop, image.Width, image.Height);
                        break;
                    default:
                        graphics.DrawImage(image, left, imageTop, image.Width, image.Height);
                        left += image.Width + ContentGap;
                        break;
                }
            }

            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            using (Brush textBrush = new SolidBrush(colors.Text))
            {
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;

                bool ownHeading;
                Font headingFont = GetHeadingFont(out ownHeading);
                try
                {
                    string heading = Text ?? "";
                    RectangleF headingBounds = new RectangleF(left, 0, Math.Max(0, right - left), bounds.Height);
                    graphics.DrawString(heading, headingFont, textBrush, headingBounds, format);
                    left += (int)Math.Ceiling(graphics.MeasureString(heading, headingFont).Width) + ContentGap;
                }
                finally
                {
                    if (ownHeading)
                    {
                        headingFont.Dispose();
                    }
                }

                if (_Values.Description.Length > 0 && left < right)
                {
                    RectangleF descriptionBounds = new RectangleF(left, 0, right - left, bounds.Height);
                    graphics.DrawString(_Values.Description, GetDescriptionFont(), textBrush, descriptionBounds, format);
                }
            }
        }

        /// <summary>
        /// The heading's font: the one set in StateCommon, else a bold form of the control's font,
        /// larger for the primary style. ownFont tells that the caller must dispose it.
        /// </summary>
        private Font GetHeadingFont(out bool ownFont)
        {
            Font font = _StateCommon.Content.ShortText.Font;
            if (font != null)
            {
                ownFont = false;
                return font;
            }
            ownFont = true;
            float size = _HeaderStyle == HeaderStyle.Primary ? Font.Size * 1.2f : Font.Size;
            return new Font(Font.FontFamily, size, FontStyle.Bold, Font.Unit);
        }

        private Font GetDescriptionFont()
        {
            return _StateCommon.Content.LongText.Font ?? Font;
        }

        #endregion Painting

        #region Changes

        protected override void OnTextChanged(EventArgs e)
        {
            OnContentChanged();
            base.OnTextChanged(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            OnContentChanged();
            base.OnFontChanged(e);
        }

        private void OnContentChanged()
        {
            // The base constructor can report changes before this class has made its parts.
            if (_Values == null || _StateCommon == null)
            {
                return;
            }
            ApplyAutoSize();
            Invalidate();
        }

        #endregion Changes
    }
}
