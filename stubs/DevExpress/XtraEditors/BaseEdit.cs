// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. BaseEdit is a System.Windows.Forms.Control that holds an edit value and a
// repository item (its Properties); the concrete editors hand the typing and showing on to plain
// WinForms controls (TextBox, CheckBox, PictureBox ...) that they host.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A control with a look-and-feel and a tooltip.
    /// </summary>
    public class BaseControl : Control
    {
        private readonly UserLookAndFeel _LookAndFeel = new UserLookAndFeel();
        private string _ToolTip = string.Empty;
        private SuperToolTip _SuperTip;
        private ToolTip _ToolTipControl;

        public BaseControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// Recorded only: the control keeps the plain WinForms look.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get { return _LookAndFeel; } }

        public string ToolTip
        {
            get { return _ToolTip; }
            set { _ToolTip = value ?? string.Empty; UpdateToolTip(); }
        }

        public SuperToolTip SuperTip
        {
            get { return _SuperTip; }
            set { _SuperTip = value; UpdateToolTip(); }
        }

        private void UpdateToolTip()
        {
            string text = _SuperTip != null && !_SuperTip.IsEmpty ? _SuperTip.ToString() : _ToolTip;
            if (_ToolTipControl == null && string.IsNullOrEmpty(text))
                return;
            if (_ToolTipControl == null)
                _ToolTipControl = new ToolTip();
            _ToolTipControl.SetToolTip(this, text);
            foreach (Control child in Controls)
                _ToolTipControl.SetToolTip(child, text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _ToolTipControl != null)
            {
                _ToolTipControl.Dispose();
                _ToolTipControl = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The base of all editors: an edit value, Properties made from the editor registry by
    /// EditorTypeName, an error icon (ErrorText) and a border drawn after Properties.BorderStyle.
    /// </summary>
    public class BaseEdit : BaseControl
    {
        private RepositoryItem _Properties;
        private object _EditValue;
        private bool _IsModified;
        private InplaceType _InplaceType = InplaceType.Standalone;
        private string _ErrorText = string.Empty;
        private ErrorProvider _ErrorProvider;
        private bool _EnterMoveNextControl;

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler Modified;

        public BaseEdit()
        {
            _Properties = CreateRepositoryItem();
            _Properties.SetOwnerEdit(this);
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;
        }

        /// <summary>
        /// The name this editor is registered under; its Properties are made from that entry.
        /// </summary>
        [Browsable(false)]
        public virtual string EditorTypeName
        {
            get { return "BaseEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties
        {
            get { return _Properties; }
        }

        /// <summary>
        /// Makes the settings object of the class registered for EditorTypeName (or, when the name is
        /// not registered, for the nearest registered base editor).
        /// </summary>
        protected virtual RepositoryItem CreateRepositoryItem()
        {
            EditorClassInfo info = EditorRegistrationInfo.Default.Editors[EditorTypeName]
                ?? EditorRegistrationInfo.Default.Editors.FindByEditorType(GetType());
            return info == null ? new RepositoryItem() : info.CreateRepositoryItem();
        }

        [Bindable(true)]
        [DefaultValue(null)]
        public virtual object EditValue
        {
            get { return _EditValue; }
            set { SetEditValue(value); }
        }

        /// <summary>
        /// Changes the value, raising EditValueChanging (which may cancel or replace it) and
        /// EditValueChanged.
        /// </summary>
        protected void SetEditValue(object value)
        {
            if (value is DBNull)
                value = null;
            if (EditValueEquals(_EditValue, value))
                return;
            ChangingEventArgs args = new ChangingEventArgs(_EditValue, value);
            OnEditValueChanging(args);
            if (args.Cancel)
            {
                UpdateDisplay();
                return;
            }
            _EditValue = args.NewValue;
            OnEditValueChanged();
        }

        protected virtual bool EditValueEquals(object a, object b)
        {
            if (a == null || b == null)
                return a == null && b == null;
            return a.Equals(b);
        }

        protected virtual void OnEditValueChanging(ChangingEventArgs e)
        {
            ChangingEventHandler handler = EditValueChanging;
            if (handler != null)
                handler(this, e);
            _Properties.RaiseEditValueChanging(this, e);
        }

        protected virtual void OnEditValueChanged()
        {
            IsModified = true;
            UpdateDisplay();
            EventHandler handler = EditValueChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
            _Properties.RaiseEditValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Set when the value changed since the editor was shown or the flag was cleared; grids post
        /// only modified values.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsModified
        {
            get { return _IsModified; }
            set
            {
                bool raise = value && !_IsModified;
                _IsModified = value;
                if (raise)
                {
                    EventHandler handler = Modified;
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Whether the editor stands on a form or inside a grid cell.
        /// </summary>
        [Browsable(false)]
        public InplaceType InplaceType
        {
            get { return _InplaceType; }
        }

        internal void SetInplaceType(InplaceType type)
        {
            _InplaceType = type;
            if (type != InplaceType.Standalone)
                CausesValidation = false;
            OnPropertiesChanged();
        }

        /// <summary>
        /// A message shown with an error icon beside the editor; empty hides it.
        /// </summary>
        [Browsable(false)]
        public string ErrorText
        {
            get { return _ErrorText; }
            set
            {
                _ErrorText = value ?? string.Empty;
                if (_ErrorProvider == null && _ErrorText.Length == 0)
                    return;
                if (_ErrorProvider == null)
                {
                    _ErrorProvider = new ErrorProvider();
                    _ErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                    _ErrorProvider.SetIconAlignment(this, ErrorIconAlignment.MiddleRight);
                    _ErrorProvider.SetIconPadding(this, -20);
                }
                _ErrorProvider.SetError(this, _ErrorText);
            }
        }

        public bool EnterMoveNextControl
        {
            get { return _EnterMoveNextControl; }
            set { _EnterMoveNextControl = value; }
        }

        [Browsable(false)]
        public bool EditorContainsFocus
        {
            get { return ContainsFocus; }
        }

        /// <summary>
        /// The text shown for the current value.
        /// </summary>
        public override string Text
        {
            get { return _Properties == null ? string.Empty : _Properties.GetDisplayText(_EditValue); }
            set { EditValue = value; }
        }

        /// <summary>
        /// Runs validation (Validating) as focus leaving the editor would, catching the
        /// WarningException an editor throws for an invalid in-place value. Returns whether the value
        /// is valid.
        /// </summary>
        public virtual bool DoValidate()
        {
            CancelEventArgs e = new CancelEventArgs();
            try
            {
                OnValidating(e);
            }
            catch (WarningException ex)
            {
                ErrorText = ex.Message;
                return false;
            }
            if (e.Cancel)
                return false;
            OnValidated(EventArgs.Empty);
            return true;
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (!e.Cancel)
                _Properties.RaiseValidating(this, e);
            if (!e.Cancel && _ErrorText.Length > 0 && _ErrorProvider != null)
                ErrorText = string.Empty;
        }

        public virtual void Reset()
        {
            EditValue = null;
            IsModified = false;
        }

        public virtual void SelectAll()
        {
        }

        /// <summary>
        /// Shows the current value; concrete editors put it into their inner control.
        /// </summary>
        protected virtual void UpdateDisplay()
        {
            Invalidate();
        }

        /// <summary>
        /// Called whenever a setting in Properties changes.
        /// </summary>
        protected internal virtual void OnPropertiesChanged()
        {
            if (_Properties == null)
                return;
            ApplyAppearance();
            if (AutoHeightInForce)
                Height = CalcAutoHeight();
            PerformLayout();
            UpdateDisplay();
            Invalidate();
        }

        /// <summary>
        /// Colours and font of the repository appearances for the current state.
        /// </summary>
        protected virtual void ApplyAppearance()
        {
            if (_Properties == null)
                return;
            AppearanceObject appearance = _Properties.GetAppearance(Enabled, ContainsFocus);
            ApplyAppearanceToInner(appearance);
        }

        /// <summary>
        /// Hands colours and font on to the inner WinForms controls.
        /// </summary>
        protected virtual void ApplyAppearanceToInner(AppearanceObject appearance)
        {
            Color back = appearance.GetBackColor(BackColor);
            Color fore = appearance.GetForeColor(ForeColor);
            Font font = appearance.GetFont(Font);
            foreach (Control child in Controls)
            {
                // Text boxes cannot be transparent; they keep their own colour then.
                if (child.BackColor != back && (back.A == 255 || !(child is TextBoxBase)))
                    child.BackColor = back;
                if (child.ForeColor != fore)
                    child.ForeColor = fore;
                if (!Equals(child.Font, font))
                    child.Font = font;
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            ApplyAppearance();
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            ApplyAppearance();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            ApplyAppearance();
            if (_Properties != null && AutoHeightInForce)
                Height = CalcAutoHeight();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            ApplyAppearance();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            _Properties.RaiseEnter(this, e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            _Properties.RaiseLeave(this, e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            _Properties.RaiseClick(this, e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            _Properties.RaiseDoubleClick(this, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled)
                _Properties.RaiseKeyDown(this, e);
            if (!e.Handled && _EnterMoveNextControl && e.KeyCode == Keys.Enter && e.Modifiers == Keys.None && _InplaceType == InplaceType.Standalone)
            {
                Control parent = Parent;
                if (parent != null)
                    parent.SelectNextControl(this, true, true, true, true);
                e.Handled = true;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled)
                _Properties.RaiseKeyPress(this, e);
        }

        /// <summary>
        /// Hooks the keyboard and mouse events of an inner control so they are raised by the editor.
        /// </summary>
        protected void ForwardEvents(Control inner)
        {
            inner.KeyDown += delegate(object sender, KeyEventArgs e) { OnKeyDown(e); };
            inner.KeyUp += delegate(object sender, KeyEventArgs e) { OnKeyUp(e); };
            inner.KeyPress += delegate(object sender, KeyPressEventArgs e) { OnKeyPress(e); };
            inner.MouseDown += delegate(object sender, MouseEventArgs e) { OnMouseDown(TranslateMouse(inner, e)); };
            inner.MouseUp += delegate(object sender, MouseEventArgs e) { OnMouseUp(TranslateMouse(inner, e)); };
            inner.Click += delegate(object sender, EventArgs e) { OnClick(e); };
            inner.DoubleClick += delegate(object sender, EventArgs e) { OnDoubleClick(e); };
        }

        private static MouseEventArgs TranslateMouse(Control inner, MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + inner.Left, e.Y + inner.Top, e.Delta);
        }

        #region Border, height and layout

        /// <summary>
        /// The width of the border Properties.BorderStyle asks for.
        /// </summary>
        protected int BorderWidth
        {
            get
            {
                switch (_Properties == null ? BorderStyles.Default : _Properties.BorderStyle)
                {
                    case BorderStyles.NoBorder: return 0;
                    case BorderStyles.Style3D: return 2;
                    default: return 1;
                }
            }
        }

        /// <summary>
        /// The client area inside the border.
        /// </summary>
        protected Rectangle ContentBounds
        {
            get
            {
                Rectangle bounds = ClientRectangle;
                bounds.Inflate(-BorderWidth, -BorderWidth);
                return bounds;
            }
        }

        /// <summary>
        /// Whether the editor keeps a one-line height (Properties.AutoHeight on a standalone editor).
        /// </summary>
        protected virtual bool AutoHeightInForce
        {
            get { return false; }
        }

        protected virtual int CalcAutoHeight()
        {
            return Font.Height + 5 + 2 * BorderWidth;
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (AutoHeightInForce && _Properties != null)
                height = CalcAutoHeight();
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_Properties == null)
                return;
            Rectangle bounds = ClientRectangle;
            switch (_Properties.BorderStyle)
            {
                case BorderStyles.NoBorder:
                    break;
                case BorderStyles.Style3D:
                    ControlPaint.DrawBorder3D(e.Graphics, bounds, Border3DStyle.Sunken);
                    break;
                default:
                    Color border = _Properties.Appearance.ShouldUseBorderColor ? _Properties.Appearance.BorderColor
                        : ContainsFocus ? SystemColors.Highlight : SystemColors.ControlDark;
                    ControlPaint.DrawBorder(e.Graphics, bounds, border, ButtonBorderStyle.Solid);
                    break;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && _ErrorProvider != null)
            {
                _ErrorProvider.Dispose();
                _ErrorProvider = null;
            }
            if (disposing && _Properties != null)
            {
                _Properties.SetOwnerEdit(null);
                _Properties.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
