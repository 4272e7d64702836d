// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Labels, buttons, panels, group boxes, list boxes, forms and user controls: each is
// the matching System.Windows.Forms control with DevExpress-style appearance settings handed on to
// its colours and font.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A text label (a WinForms Label). Appearance sets font, colours and alignment; AutoSizeMode
    /// Vertical keeps the width and grows the height to the wrapped text.
    /// </summary>
    public class LabelControl : Label
    {
        private readonly AppearanceObject _Appearance = new AppearanceObject();
        private readonly UserLookAndFeel _LookAndFeel = new UserLookAndFeel();
        private LabelAutoSizeMode _AutoSizeMode = LabelAutoSizeMode.Default;
        private BorderStyles _BorderStyle = BorderStyles.Default;
        private bool _Sizing;

        public LabelControl()
        {
            AutoSize = true;
            BackColor = Color.Transparent;
            _Appearance.Changed += delegate { ApplyAppearance(); };
        }

        public AppearanceObject Appearance { get { return _Appearance; } }

        public UserLookAndFeel LookAndFeel { get { return _LookAndFeel; } }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return _AutoSizeMode; }
            set
            {
                _AutoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                FitHeight();
            }
        }

        public new BorderStyles BorderStyle
        {
            get { return _BorderStyle; }
            set
            {
                _BorderStyle = value;
                switch (value)
                {
                    case BorderStyles.Simple:
                    case BorderStyles.Flat:
                    case BorderStyles.HotFlat:
                    case BorderStyles.UltraFlat:
                        base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                        break;
                    case BorderStyles.Style3D:
                        base.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                        break;
                    default:
                        base.BorderStyle = System.Windows.Forms.BorderStyle.None;
                        break;
                }
            }
        }

        private void ApplyAppearance()
        {
            _Appearance.ApplyTo(this);
            if (_Appearance.Options.UseTextOptions)
                TextAlign = _Appearance.TextOptions.GetContentAlignment(ContentAlignment.TopLeft);
            FitHeight();
        }

        /// <summary>
        /// With AutoSizeMode Vertical, sets the height that the wrapped text needs.
        /// </summary>
        private void FitHeight()
        {
            if (_AutoSizeMode != LabelAutoSizeMode.Vertical || _Sizing || Width <= 0)
                return;
            _Sizing = true;
            try
            {
                Size needed = TextRenderer.MeasureText(Text.Length == 0 ? " " : Text, Font,
                    new Size(Math.Max(1, Width - Padding.Horizontal), int.MaxValue), TextFormatFlags.WordBreak);
                Height = needed.Height + Padding.Vertical + 2;
            }
            finally
            {
                _Sizing = false;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitHeight();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }
    }

    /// <summary>
    /// A push button (a WinForms Button, so AcceptButton / CancelButton and DialogResult work).
    /// </summary>
    public class BaseButton : Button, ISupportInitialize
    {
        private readonly AppearanceObject _Appearance = new AppearanceObject();
        private readonly UserLookAndFeel _LookAndFeel = new UserLookAndFeel();

        public BaseButton()
        {
            _Appearance.Changed += delegate
            {
                _Appearance.ApplyTo(this);
                if (_Appearance.Options.UseTextOptions)
                    TextAlign = _Appearance.TextOptions.GetContentAlignment(ContentAlignment.MiddleCenter);
            };
        }

        public AppearanceObject Appearance { get { return _Appearance; } }

        public UserLookAndFeel LookAndFeel { get { return _LookAndFeel; } }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SimpleButton : BaseButton
    {
        private ImageLocation _ImageLocation = ImageLocation.Default;

        public SimpleButton()
        {
            ApplyImageLocation();
        }

        public new Image Image
        {
            get { return base.Image; }
            set { base.Image = value; ApplyImageLocation(); }
        }

        public ImageLocation ImageLocation
        {
            get { return _ImageLocation; }
            set { _ImageLocation = value; ApplyImageLocation(); }
        }

        /// <summary>
        /// Places the image: beside the text by default, over it when centred.
        /// </summary>
        private void ApplyImageLocation()
        {
            switch (_ImageLocation)
            {
                case ImageLocation.MiddleCenter:
                    ImageAlign = ContentAlignment.MiddleCenter;
                    TextImageRelation = TextImageRelation.Overlay;
                    break;
                case ImageLocation.TopCenter:
                    ImageAlign = ContentAlignment.TopCenter;
                    TextImageRelation = TextImageRelation.ImageAboveText;
                    break;
                case ImageLocation.BottomCenter:
                    ImageAlign = ContentAlignment.BottomCenter;
                    TextImageRelation = TextImageRelation.TextAboveImage;
                    break;
                case ImageLocation.MiddleRight:
                case ImageLocation.TopRight:
                case ImageLocation.BottomRight:
                    ImageAlign = ContentAlignment.MiddleRight;
                    TextImageRelation = TextImageRelation.TextBeforeImage;
                    break;
                default:
                    ImageAlign = ContentAlignment.MiddleLeft;
                    TextImageRelation = Image == null ? TextImageRelation.Overlay : TextImageRelation.ImageBeforeText;
                    break;
            }
        }
    }

    /// <summary>
    /// A panel (a WinForms Panel) with a border after BorderStyles and an appearance.
    /// </summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        private readonly AppearanceObject _Appearance = new AppearanceObject();
        private readonly UserLookAndFeel _LookAndFeel = new UserLookAndFeel();
        private BorderStyles _BorderStyle = BorderStyles.Default;

        public PanelControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Padding = new Padding(2);
            _Appearance.Changed += delegate { _Appearance.ApplyTo(this); Invalidate(); };
        }

        public AppearanceObject Appearance { get { return _Appearance; } }

        public UserLookAndFeel LookAndFeel { get { return _LookAndFeel; } }

        public new BorderStyles BorderStyle
        {
            get { return _BorderStyle; }
            set
            {
                _BorderStyle = value;
                Padding = value == BorderStyles.NoBorder ? Padding.Empty : new Padding(2);
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_BorderStyle == BorderStyles.NoBorder)
                return;
            Rectangle bounds = ClientRectangle;
            if (_BorderStyle == BorderStyles.Style3D)
            {
                ControlPaint.DrawBorder3D(e.Graphics, bounds, Border3DStyle.Etched);
                return;
            }
            Color color = _Appearance.ShouldUseBorderColor ? _Appearance.BorderColor : SystemColors.ControlDark;
            ControlPaint.DrawBorder(e.Graphics, bounds, color, ButtonBorderStyle.Solid);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// A panel with a caption (a WinForms GroupBox).
    /// </summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        private readonly AppearanceObject _Appearance = new AppearanceObject();
        private readonly AppearanceObject _AppearanceCaption = new AppearanceObject();
        private readonly UserLookAndFeel _LookAndFeel = new UserLookAndFeel();

        public GroupControl()
        {
            _Appearance.Changed += delegate { _Appearance.ApplyTo(this); };
            _AppearanceCaption.Changed += delegate
            {
                if (_AppearanceCaption.ShouldUseFont)
                    Font = _AppearanceCaption.Font;
                if (_AppearanceCaption.ShouldUseForeColor)
                    ForeColor = _AppearanceCaption.ForeColor;
            };
        }

        public AppearanceObject Appearance { get { return _Appearance; } }

        public AppearanceObject AppearanceCaption { get { return _AppearanceCaption; } }

        public UserLookAndFeel LookAndFeel { get { return _LookAndFeel; } }

        public bool ShowCaption
        {
            get { return Text.Length > 0; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// The base of the list box controls: a WinForms ListBox.
    /// </summary>
    public class BaseListBoxControl : ListBox, ISupportInitialize
    {
        private readonly AppearanceObject _Appearance = new AppearanceObject();
        private readonly UserLookAndFeel _LookAndFeel = new UserLookAndFeel();

        public BaseListBoxControl()
        {
            IntegralHeight = false;
            _Appearance.Changed += delegate { _Appearance.ApplyTo(this); };
        }

        public AppearanceObject Appearance { get { return _Appearance; } }

        public UserLookAndFeel LookAndFeel { get { return _LookAndFeel; } }

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }
    }

    public class ListBoxControl : BaseListBoxControl
    {
    }

    /// <summary>
    /// A form with an appearance (back colour, fore colour and font of the form).
    /// </summary>
    public class XtraForm : Form
    {
        private readonly AppearanceObject _Appearance = new AppearanceObject();
        private readonly UserLookAndFeel _LookAndFeel = new UserLookAndFeel();

        public XtraForm()
        {
            _Appearance.Changed += delegate { _Appearance.ApplyTo(this); };
        }

        public AppearanceObject Appearance { get { return _Appearance; } }

        public UserLookAndFeel LookAndFeel { get { return _LookAndFeel; } }
    }

    /// <summary>
    /// A user control with an appearance.
    /// </summary>
    public class XtraUserControl : UserControl
    {
        private readonly AppearanceObject _Appearance = new AppearanceObject();
        private readonly UserLookAndFeel _LookAndFeel = new UserLookAndFeel();

        public XtraUserControl()
        {
            _Appearance.Changed += delegate { _Appearance.ApplyTo(this); };
        }

        public AppearanceObject Appearance { get { return _Appearance; } }

        public UserLookAndFeel LookAndFeel { get { return _LookAndFeel; } }
    }

    /// <summary>
    /// A scrolling panel (a WinForms Panel with AutoScroll).
    /// </summary>
    public class XtraScrollableControl : ScrollableControl
    {
        private readonly AppearanceObject _Appearance = new AppearanceObject();

        public XtraScrollableControl()
        {
            AutoScroll = true;
            _Appearance.Changed += delegate { _Appearance.ApplyTo(this); };
        }

        public AppearanceObject Appearance { get { return _Appearance; } }
    }

    /// <summary>
    /// Message boxes: System.Windows.Forms.MessageBox.
    /// </summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, caption, buttons);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string text)
        {
            return MessageBox.Show(owner, text);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return MessageBox.Show(owner, text, caption);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
