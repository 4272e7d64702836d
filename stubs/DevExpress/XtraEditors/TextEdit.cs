// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. TextEdit and MemoEdit hand the typing on to a System.Windows.Forms.TextBox (or a
// MaskedTextBox for Simple masks) that they host inside their border.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : BaseEdit
    {
        private TextBoxBase _TextBox;
        private bool _UpdatingText;
        private bool _ShowingNullText;
        private string _LastText = string.Empty;
        private bool _Typing;

        public TextEdit()
        {
            SetStyle(ControlStyles.Selectable, false);
            CreateTextBox();
            OnPropertiesChanged();
        }

        public override string EditorTypeName
        {
            get { return "TextEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTextEdit Properties
        {
            get { return base.Properties as RepositoryItemTextEdit; }
        }

        /// <summary>
        /// The WinForms text box that takes the typing.
        /// </summary>
        [Browsable(false)]
        public TextBoxBase MaskBox
        {
            get { return _TextBox; }
        }

        #region Inner text box

        private void CreateTextBox()
        {
            RepositoryItemTextEdit properties = Properties;
            bool masked = properties != null && properties.Mask.UsesMaskedTextBox;
            TextBoxBase box;
            if (masked)
            {
                MaskedTextBox maskedBox = new MaskedTextBox(properties.Mask.EditMask);
                maskedBox.PromptChar = properties.Mask.PlaceHolder;
                maskedBox.TextMaskFormat = properties.Mask.SaveLiteral ? MaskFormat.IncludeLiterals : MaskFormat.ExcludePromptAndLiterals;
                box = maskedBox;
            }
            else
            {
                box = new TextBox();
            }
            box.BorderStyle = System.Windows.Forms.BorderStyle.None;
            box.TextChanged += OnTextBoxTextChanged;
            box.GotFocus += OnTextBoxGotFocus;
            box.LostFocus += OnTextBoxLostFocus;
            ForwardEvents(box);
            if (_TextBox != null)
            {
                Controls.Remove(_TextBox);
                _TextBox.Dispose();
            }
            _TextBox = box;
            Controls.Add(box);
        }

        private void EnsureTextBoxKind()
        {
            RepositoryItemTextEdit properties = Properties;
            if (properties == null || _TextBox == null)
                return;
            bool wantMasked = properties.Mask.UsesMaskedTextBox;
            MaskedTextBox masked = _TextBox as MaskedTextBox;
            if (wantMasked != (masked != null))
                CreateTextBox();
            else if (masked != null && masked.Mask != properties.Mask.EditMask)
                masked.Mask = properties.Mask.EditMask;
        }

        /// <summary>
        /// Puts the settings of Properties onto the text box.
        /// </summary>
        protected virtual void UpdateTextBoxProperties()
        {
            RepositoryItemTextEdit properties = Properties;
            if (properties == null || _TextBox == null)
                return;
            EnsureTextBoxKind();
            _TextBox.ReadOnly = properties.ReadOnly || !IsTextEditable;
            TextBox plain = _TextBox as TextBox;
            if (plain != null)
            {
                plain.PasswordChar = properties.PasswordChar;
                plain.CharacterCasing = properties.CharacterCasing;
            }
            else
            {
                ((MaskedTextBox)_TextBox).PasswordChar = properties.PasswordChar;
            }
            _TextBox.MaxLength = properties.MaxLength > 0 ? properties.MaxLength : 32767;
            _TextBox.Visible = IsTextVisible;
            HorizontalAlignment align = properties.Appearance.TextOptions.GetHorizontalAlignment(HorizontalAlignment.Left);
            if (plain != null)
                plain.TextAlign = align;
            else
                ((MaskedTextBox)_TextBox).TextAlign = align;
        }

        /// <summary>
        /// Whether the text part takes typing (button editors may disable it).
        /// </summary>
        protected virtual bool IsTextEditable
        {
            get { return true; }
        }

        protected virtual bool IsTextVisible
        {
            get { return true; }
        }

        protected internal override void OnPropertiesChanged()
        {
            UpdateTextBoxProperties();
            base.OnPropertiesChanged();
        }

        protected override bool AutoHeightInForce
        {
            get { return Properties != null && Properties.AutoHeight && InplaceType == InplaceType.Standalone && !IsMultiline; }
        }

        protected virtual bool IsMultiline
        {
            get { return false; }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LayoutContent();
        }

        /// <summary>
        /// Places the text box inside the border, leaving room for buttons.
        /// </summary>
        protected virtual void LayoutContent()
        {
            if (_TextBox == null)
                return;
            Rectangle text = GetTextBounds();
            if (IsMultiline)
            {
                _TextBox.Bounds = text;
                return;
            }
            int height = _TextBox.PreferredHeight;
            if (height <= 0 || height > text.Height)
                height = text.Height;
            _TextBox.Bounds = new Rectangle(text.X + 2, text.Y + (text.Height - height) / 2, Math.Max(0, text.Width - 3), height);
        }

        /// <summary>
        /// The area of the text part.
        /// </summary>
        protected virtual Rectangle GetTextBounds()
        {
            return ContentBounds;
        }

        protected override int CalcAutoHeight()
        {
            return Math.Max(Font.Height + 7, 20) + 2 * BorderWidth - 2;
        }

        #endregion

        #region Value and text

        /// <summary>
        /// The text shown for the value while the editor has the focus (raw value with the edit
        /// format).
        /// </summary>
        protected virtual string GetEditingText()
        {
            object value = EditValue;
            if (value == null)
                return string.Empty;
            RepositoryItemTextEdit properties = Properties;
            if (properties != null && !properties.EditFormat.IsEmpty)
                return properties.EditFormat.GetDisplayText(value);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The text shown for the value while the editor does not have the focus (display format,
        /// or the mask when it is used as display format).
        /// </summary>
        protected virtual string GetDisplayingText()
        {
            object value = EditValue;
            if (value == null)
                return string.Empty;
            RepositoryItemTextEdit properties = Properties;
            if (properties == null)
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            if (properties.Mask.IsActive && properties.Mask.UseMaskAsDisplayFormat && !properties.Mask.UsesMaskedTextBox)
                return properties.Mask.FormatValue(value);
            if (!properties.DisplayFormat.IsEmpty)
                return properties.DisplayFormat.GetDisplayText(value);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        protected override void UpdateDisplay()
        {
            if (_TextBox == null || Properties == null)
                return;
            if (_Typing)
            {
                RaiseTextChangedIfNeeded();
                return;
            }
            bool focused = _TextBox.Focused;
            bool showNull = EditValue == null && !focused && !string.IsNullOrEmpty(Properties.NullText);
            string text = showNull ? Properties.NullText : focused ? GetEditingText() : GetDisplayingText();
            _UpdatingText = true;
            try
            {
                _ShowingNullText = showNull;
                if (_TextBox.Text != text)
                    _TextBox.Text = text;
            }
            finally
            {
                _UpdatingText = false;
            }
            ApplyAppearance();
            RaiseTextChangedIfNeeded();
            Invalidate();
        }

        private void OnTextBoxTextChanged(object sender, EventArgs e)
        {
            if (!_UpdatingText)
            {
                _ShowingNullText = false;
                OnUserTextChanged(_TextBox.Text);
            }
            RaiseTextChangedIfNeeded();
        }

        private void RaiseTextChangedIfNeeded()
        {
            string text = Text;
            if (text == _LastText)
                return;
            _LastText = text;
            OnTextChanged(EventArgs.Empty);
        }

        /// <summary>
        /// The user typed: the edit value follows the text.
        /// </summary>
        protected virtual void OnUserTextChanged(string text)
        {
            SetEditValueFromText(ParseEditText(text));
        }

        /// <summary>
        /// Changes the edit value without rewriting the text the user is typing.
        /// </summary>
        protected void SetEditValueFromText(object value)
        {
            bool old = _Typing;
            _Typing = true;
            try
            {
                EditValue = value;
            }
            finally
            {
                _Typing = old;
            }
        }

        /// <summary>
        /// The value typed text stands for: the text itself, or a number for numeric masks.
        /// </summary>
        protected virtual object ParseEditText(string text)
        {
            RepositoryItemTextEdit properties = Properties;
            if (text.Length == 0 && properties != null && properties.AllowNullInput == DefaultBoolean.True)
                return null;
            if (properties != null && properties.Mask.IsActive && properties.Mask.MaskType == MaskType.Numeric)
            {
                decimal number;
                if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out number))
                    return number;
            }
            MaskedTextBox masked = _TextBox as MaskedTextBox;
            if (masked != null && properties != null && properties.Mask.IgnoreMaskBlank && !masked.MaskCompleted && IsMaskBlank(masked))
                return properties.AllowNullInput == DefaultBoolean.False ? (object)string.Empty : null;
            return text;
        }

        private static bool IsMaskBlank(MaskedTextBox masked)
        {
            MaskFormat old = masked.TextMaskFormat;
            masked.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
            string raw = masked.Text;
            masked.TextMaskFormat = old;
            return raw.Trim().Length == 0;
        }

        /// <summary>
        /// True while the edit value follows typed text, so the text is not rewritten.
        /// </summary>
        protected bool IsUpdatingFromText
        {
            get { return _Typing; }
        }

        public override string Text
        {
            get { return _TextBox == null || _ShowingNullText ? string.Empty : _TextBox.Text; }
            set { EditValue = value; }
        }

        protected override void ApplyAppearanceToInner(AppearanceObject appearance)
        {
            base.ApplyAppearanceToInner(appearance);
            if (_TextBox != null && _ShowingNullText)
                _TextBox.ForeColor = SystemColors.GrayText;
            if (_TextBox != null && !Enabled)
                _TextBox.ForeColor = SystemColors.GrayText;
        }

        private void OnTextBoxGotFocus(object sender, EventArgs e)
        {
            UpdateDisplay();
            Invalidate();
        }

        private void OnTextBoxLostFocus(object sender, EventArgs e)
        {
            OnEditorLostFocus();
            UpdateDisplay();
            Invalidate();
        }

        /// <summary>
        /// Called when the typing part loses the focus (before the text is redrawn).
        /// </summary>
        protected virtual void OnEditorLostFocus()
        {
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (_TextBox != null && _TextBox.Visible && _TextBox.CanFocus)
                _TextBox.Focus();
        }

        #endregion

        #region Selection

        [Browsable(false)]
        public string SelectedText
        {
            get { return _TextBox.SelectedText; }
            set { _TextBox.SelectedText = value; }
        }

        [Browsable(false)]
        public int SelectionStart
        {
            get { return _TextBox.SelectionStart; }
            set { _TextBox.SelectionStart = value; }
        }

        [Browsable(false)]
        public int SelectionLength
        {
            get { return _TextBox.SelectionLength; }
            set { _TextBox.SelectionLength = value; }
        }

        public override void SelectAll()
        {
            _TextBox.SelectAll();
        }

        public void Select(int start, int length)
        {
            _TextBox.Select(start, length);
        }

        public void DeselectAll()
        {
            _TextBox.DeselectAll();
        }

        public void Copy() { _TextBox.Copy(); }
        public void Cut() { _TextBox.Cut(); }
        public void Paste() { _TextBox.Paste(); }
        public void Undo() { _TextBox.Undo(); }

        #endregion

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Properties == null || Properties.ReadOnly)
                return;
            bool clear = e.Control && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.D0);
            if (clear && Properties.AllowNullInput != DefaultBoolean.False)
            {
                EditValue = null;
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// A multi-line text editor (a multi-line TextBox with scroll bars).
    /// </summary>
    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            UpdateMemoProperties();
        }

        public override string EditorTypeName
        {
            get { return "MemoEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMemoEdit Properties
        {
            get { return base.Properties as RepositoryItemMemoEdit; }
        }

        protected override bool IsMultiline
        {
            get { return true; }
        }

        public string[] Lines
        {
            get { return MaskBox.Lines; }
            set { EditValue = string.Join(Environment.NewLine, value ?? new string[0]); }
        }

        protected override void UpdateTextBoxProperties()
        {
            base.UpdateTextBoxProperties();
            UpdateMemoProperties();
        }

        private void UpdateMemoProperties()
        {
            TextBox box = MaskBox as TextBox;
            RepositoryItemMemoEdit properties = Properties;
            if (box == null || properties == null)
                return;
            box.Multiline = true;
            box.ScrollBars = properties.ScrollBars;
            box.WordWrap = properties.WordWrap;
            box.AcceptsReturn = properties.AcceptsReturn;
            box.AcceptsTab = properties.AcceptsTab;
        }

        protected override void LayoutContent()
        {
            if (MaskBox == null)
                return;
            Rectangle bounds = GetTextBounds();
            bounds.Inflate(-1, -1);
            MaskBox.Bounds = bounds;
        }
    }
}
