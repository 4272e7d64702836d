// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Appearance settings are plain values that the controls hand on to the colours,
// fonts and alignment of the System.Windows.Forms controls they are built on.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    public enum VertAlignment
    {
        Default,
        Top,
        Center,
        Bottom
    }

    public enum WordWrap
    {
        Default,
        Wrap,
        NoWrap
    }

    public enum Trimming
    {
        Default,
        None,
        Character,
        Word,
        EllipsisCharacter,
        EllipsisWord,
        EllipsisPath
    }

    /// <summary>
    /// Which appearance values are in force; a value whose Use flag is false is left to the
    /// control's own default.
    /// </summary>
    public class AppearanceOptions
    {
        private readonly AppearanceObject _Owner;
        private bool _UseBackColor;
        private bool _UseForeColor;
        private bool _UseFont;
        private bool _UseBorderColor;
        private bool _UseTextOptions;
        private bool _UseImage;

        internal AppearanceOptions(AppearanceObject owner)
        {
            _Owner = owner;
        }

        public bool UseBackColor { get { return _UseBackColor; } set { _UseBackColor = value; _Owner.RaiseChanged(); } }
        public bool UseForeColor { get { return _UseForeColor; } set { _UseForeColor = value; _Owner.RaiseChanged(); } }
        public bool UseFont { get { return _UseFont; } set { _UseFont = value; _Owner.RaiseChanged(); } }
        public bool UseBorderColor { get { return _UseBorderColor; } set { _UseBorderColor = value; _Owner.RaiseChanged(); } }
        public bool UseTextOptions { get { return _UseTextOptions; } set { _UseTextOptions = value; _Owner.RaiseChanged(); } }
        public bool UseImage { get { return _UseImage; } set { _UseImage = value; _Owner.RaiseChanged(); } }

        internal void Assign(AppearanceOptions source)
        {
            _UseBackColor = source._UseBackColor;
            _UseForeColor = source._UseForeColor;
            _UseFont = source._UseFont;
            _UseBorderColor = source._UseBorderColor;
            _UseTextOptions = source._UseTextOptions;
            _UseImage = source._UseImage;
        }
    }

    /// <summary>
    /// Text alignment and wrapping. It turns into TextFormatFlags / ContentAlignment for the
    /// WinForms controls and painters.
    /// </summary>
    public class TextOptions
    {
        private readonly AppearanceObject _Owner;
        private HorzAlignment _HAlignment;
        private VertAlignment _VAlignment;
        private WordWrap _WordWrap;
        private Trimming _Trimming;

        internal TextOptions(AppearanceObject owner)
        {
            _Owner = owner;
        }

        public HorzAlignment HAlignment { get { return _HAlignment; } set { _HAlignment = value; _Owner.RaiseChanged(); } }
        public VertAlignment VAlignment { get { return _VAlignment; } set { _VAlignment = value; _Owner.RaiseChanged(); } }
        public WordWrap WordWrap { get { return _WordWrap; } set { _WordWrap = value; _Owner.RaiseChanged(); } }
        public Trimming Trimming { get { return _Trimming; } set { _Trimming = value; _Owner.RaiseChanged(); } }

        internal void Assign(TextOptions source)
        {
            _HAlignment = source._HAlignment;
            _VAlignment = source._VAlignment;
            _WordWrap = source._WordWrap;
            _Trimming = source._Trimming;
        }

        /// <summary>
        /// Flags for TextRenderer, with the given defaults where an option is Default.
        /// </summary>
        public TextFormatFlags GetTextFormatFlags(HorzAlignment defaultH, VertAlignment defaultV, bool defaultWrap)
        {
            TextFormatFlags flags = TextFormatFlags.NoPrefix;
            HorzAlignment h = _HAlignment == HorzAlignment.Default ? defaultH : _HAlignment;
            VertAlignment v = _VAlignment == VertAlignment.Default ? defaultV : _VAlignment;
            if (h == HorzAlignment.Center) flags |= TextFormatFlags.HorizontalCenter;
            else if (h == HorzAlignment.Far) flags |= TextFormatFlags.Right;
            if (v == VertAlignment.Center || v == VertAlignment.Default) flags |= TextFormatFlags.VerticalCenter;
            else if (v == VertAlignment.Bottom) flags |= TextFormatFlags.Bottom;
            bool wrap = _WordWrap == WordWrap.Default ? defaultWrap : _WordWrap == WordWrap.Wrap;
            if (wrap) flags |= TextFormatFlags.WordBreak;
            else flags |= TextFormatFlags.SingleLine;
            if (_Trimming == Trimming.EllipsisCharacter || _Trimming == Trimming.EllipsisWord || (!wrap && _Trimming == Trimming.Default))
                flags |= TextFormatFlags.EndEllipsis;
            return flags;
        }

        /// <summary>
        /// The matching ContentAlignment, for controls such as Label and Button.
        /// </summary>
        public ContentAlignment GetContentAlignment(ContentAlignment defaultAlignment)
        {
            HorzAlignment h = _HAlignment;
            VertAlignment v = _VAlignment;
            if (h == HorzAlignment.Default && v == VertAlignment.Default)
                return defaultAlignment;
            int column = h == HorzAlignment.Center ? 1 : h == HorzAlignment.Far ? 2 : 0;
            int row = v == VertAlignment.Top ? 0 : v == VertAlignment.Bottom ? 2 : 1;
            if (h == HorzAlignment.Default)
                column = ColumnOf(defaultAlignment);
            if (v == VertAlignment.Default)
                row = RowOf(defaultAlignment);
            ContentAlignment[,] table =
            {
                { ContentAlignment.TopLeft, ContentAlignment.TopCenter, ContentAlignment.TopRight },
                { ContentAlignment.MiddleLeft, ContentAlignment.MiddleCenter, ContentAlignment.MiddleRight },
                { ContentAlignment.BottomLeft, ContentAlignment.BottomCenter, ContentAlignment.BottomRight }
            };
            return table[row, column];
        }

        private static int ColumnOf(ContentAlignment a)
        {
            switch (a)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    return 1;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    return 2;
                default:
                    return 0;
            }
        }

        private static int RowOf(ContentAlignment a)
        {
            switch (a)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    return 0;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    return 2;
                default:
                    return 1;
            }
        }

        public HorizontalAlignment GetHorizontalAlignment(HorizontalAlignment defaultAlignment)
        {
            switch (_HAlignment)
            {
                case HorzAlignment.Near: return HorizontalAlignment.Left;
                case HorzAlignment.Center: return HorizontalAlignment.Center;
                case HorzAlignment.Far: return HorizontalAlignment.Right;
                default: return defaultAlignment;
            }
        }
    }

    /// <summary>
    /// Colours, font and text options of one visual element. Owners listen to Changed and hand the
    /// values on to their WinForms control.
    /// </summary>
    public class AppearanceObject : IDisposable
    {
        private Color _BackColor = Color.Empty;
        private Color _BackColor2 = Color.Empty;
        private Color _ForeColor = Color.Empty;
        private Color _BorderColor = Color.Empty;
        private Font _Font;
        private Image _Image;
        private readonly AppearanceOptions _Options;
        private readonly TextOptions _TextOptions;
        private int _LockCount;

        public event EventHandler Changed;

        public AppearanceObject()
        {
            _Options = new AppearanceOptions(this);
            _TextOptions = new TextOptions(this);
        }

        public Color BackColor { get { return _BackColor; } set { _BackColor = value; RaiseChanged(); } }
        public Color BackColor2 { get { return _BackColor2; } set { _BackColor2 = value; RaiseChanged(); } }
        public Color ForeColor { get { return _ForeColor; } set { _ForeColor = value; RaiseChanged(); } }
        public Color BorderColor { get { return _BorderColor; } set { _BorderColor = value; RaiseChanged(); } }
        public Font Font { get { return _Font; } set { _Font = value; RaiseChanged(); } }
        public Image Image { get { return _Image; } set { _Image = value; RaiseChanged(); } }
        public AppearanceOptions Options { get { return _Options; } }
        public TextOptions TextOptions { get { return _TextOptions; } }

        /// <summary>
        /// True when a value is both set and switched on by its Use flag.
        /// </summary>
        public bool ShouldUseBackColor { get { return _Options.UseBackColor && !_BackColor.IsEmpty; } }
        public bool ShouldUseForeColor { get { return _Options.UseForeColor && !_ForeColor.IsEmpty; } }
        public bool ShouldUseFont { get { return _Options.UseFont && _Font != null; } }
        public bool ShouldUseBorderColor { get { return _Options.UseBorderColor && !_BorderColor.IsEmpty; } }

        public Color GetBackColor(Color defaultColor) { return ShouldUseBackColor ? _BackColor : defaultColor; }
        public Color GetForeColor(Color defaultColor) { return ShouldUseForeColor ? _ForeColor : defaultColor; }
        public Font GetFont(Font defaultFont) { return ShouldUseFont ? _Font : defaultFont; }

        public void BeginUpdate()
        {
            _LockCount++;
        }

        public void EndUpdate()
        {
            if (_LockCount > 0 && --_LockCount == 0)
                RaiseChanged();
        }

        public virtual void Reset()
        {
            BeginUpdate();
            _BackColor = Color.Empty;
            _BackColor2 = Color.Empty;
            _ForeColor = Color.Empty;
            _BorderColor = Color.Empty;
            _Font = null;
            _Image = null;
            _Options.Assign(new AppearanceObject().Options);
            _TextOptions.Assign(new AppearanceObject().TextOptions);
            EndUpdate();
        }

        public virtual void Assign(AppearanceObject source)
        {
            if (source == null)
                return;
            BeginUpdate();
            _BackColor = source._BackColor;
            _BackColor2 = source._BackColor2;
            _ForeColor = source._ForeColor;
            _BorderColor = source._BorderColor;
            _Font = source._Font;
            _Image = source._Image;
            _Options.Assign(source._Options);
            _TextOptions.Assign(source._TextOptions);
            EndUpdate();
        }

        /// <summary>
        /// Copies the values that are in force in the source onto this object, leaving the others.
        /// </summary>
        public void Combine(AppearanceObject source)
        {
            if (source == null)
                return;
            BeginUpdate();
            if (source.ShouldUseBackColor) { BackColor = source.BackColor; Options.UseBackColor = true; }
            if (source.ShouldUseForeColor) { ForeColor = source.ForeColor; Options.UseForeColor = true; }
            if (source.ShouldUseFont) { Font = source.Font; Options.UseFont = true; }
            if (source.ShouldUseBorderColor) { BorderColor = source.BorderColor; Options.UseBorderColor = true; }
            if (source.Options.UseTextOptions) { TextOptions.Assign(source.TextOptions); Options.UseTextOptions = true; }
            EndUpdate();
        }

        public AppearanceObject Clone()
        {
            AppearanceObject copy = new AppearanceObject();
            copy.Assign(this);
            return copy;
        }

        /// <summary>
        /// Puts the values in force onto a control (back colour, fore colour, font).
        /// </summary>
        public void ApplyTo(Control control)
        {
            if (control == null)
                return;
            if (ShouldUseBackColor)
                control.BackColor = _BackColor;
            if (ShouldUseForeColor)
                control.ForeColor = _ForeColor;
            if (ShouldUseFont)
                control.Font = _Font;
        }

        /// <summary>
        /// Puts the values in force onto a DataGridView cell style.
        /// </summary>
        public void ApplyTo(DataGridViewCellStyle style)
        {
            if (ShouldUseBackColor)
                style.BackColor = _BackColor;
            if (ShouldUseForeColor)
                style.ForeColor = _ForeColor;
            if (ShouldUseFont)
                style.Font = _Font;
        }

        internal void RaiseChanged()
        {
            if (_LockCount > 0)
                return;
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            Changed = null;
        }
    }

    /// <summary>
    /// An appearance that also carries text options for cells (grid column appearances).
    /// </summary>
    public class AppearanceObjectEx : AppearanceObject
    {
    }
}
