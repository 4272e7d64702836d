// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The check box, hyperlink, radio group and progress bar editors host a
// System.Windows.Forms CheckBox, LinkLabel, RadioButtons and ProgressBar.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A check box editor; the value is Properties.ValueChecked / ValueUnchecked (true / false).
    /// </summary>
    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox _CheckBox;
        private bool _Updating;

        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;

        public CheckEdit()
        {
            SetStyle(ControlStyles.Selectable, false);
            _CheckBox = new CheckBox();
            _CheckBox.AutoSize = false;
            _CheckBox.Dock = DockStyle.Fill;
            _CheckBox.BackColor = Color.Transparent;
            _CheckBox.CheckStateChanged += OnCheckBoxStateChanged;
            ForwardEvents(_CheckBox);
            Controls.Add(_CheckBox);
            BackColor = Color.Transparent;
            base.EditValue = Properties.ValueUnchecked;
            OnPropertiesChanged();
        }

        public override string EditorTypeName
        {
            get { return "CheckEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCheckEdit Properties
        {
            get { return base.Properties as RepositoryItemCheckEdit; }
        }

        public bool Checked
        {
            get { return CheckState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        public CheckState CheckState
        {
            get { return Properties.GetCheckState(EditValue); }
            set { EditValue = Properties.GetValueByState(value); }
        }

        /// <summary>
        /// The caption beside the box (Properties.Caption).
        /// </summary>
        public override string Text
        {
            get { return Properties == null ? string.Empty : Properties.Caption; }
            set
            {
                if (Properties != null)
                    Properties.Caption = value;
            }
        }

        protected override bool EditValueEquals(object a, object b)
        {
            return Equals(a, b);
        }

        protected internal override void OnPropertiesChanged()
        {
            if (_CheckBox != null && Properties != null)
            {
                _CheckBox.Text = Properties.Caption;
                _CheckBox.ThreeState = Properties.AllowGrayed;
                _CheckBox.AutoCheck = !Properties.ReadOnly;
            }
            base.OnPropertiesChanged();
        }

        protected override void UpdateDisplay()
        {
            if (_CheckBox == null || Properties == null)
                return;
            _Updating = true;
            try
            {
                _CheckBox.CheckState = CheckState;
            }
            finally
            {
                _Updating = false;
            }
        }

        private void OnCheckBoxStateChanged(object sender, EventArgs e)
        {
            if (_Updating)
                return;
            EditValue = Properties.GetValueByState(_CheckBox.CheckState);
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            EventHandler checkedChanged = CheckedChanged;
            if (checkedChanged != null)
                checkedChanged(this, EventArgs.Empty);
            EventHandler stateChanged = CheckStateChanged;
            if (stateChanged != null)
                stateChanged(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _CheckBox.Focus();
        }

        protected override int CalcAutoHeight()
        {
            return Math.Max(Font.Height + 6, 19);
        }

        protected override bool AutoHeightInForce
        {
            get { return Properties != null && Properties.AutoHeight && InplaceType == InplaceType.Standalone; }
        }
    }

    /// <summary>
    /// A hyperlink editor: the value is shown as a LinkLabel; clicking it raises OpenLink and then
    /// starts the link (unless a handler set Handled).
    /// </summary>
    public class HyperLinkEdit : ButtonEdit
    {
        private readonly LinkLabel _Link;
        private readonly PictureBox _Image;

        public HyperLinkEdit()
        {
            _Image = new PictureBox();
            _Image.SizeMode = PictureBoxSizeMode.CenterImage;
            Controls.Add(_Image);
            _Link = new LinkLabel();
            _Link.AutoSize = false;
            _Link.TextAlign = ContentAlignment.MiddleLeft;
            _Link.BackColor = Color.Transparent;
            _Link.LinkClicked += delegate { ShowBrowser(); };
            Controls.Add(_Link);
            OnPropertiesChanged();
        }

        public override string EditorTypeName
        {
            get { return "HyperLinkEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemHyperLinkEdit Properties
        {
            get { return base.Properties as RepositoryItemHyperLinkEdit; }
        }

        public event OpenLinkEventHandler OpenLink
        {
            add { Properties.OpenLink += value; }
            remove { Properties.OpenLink -= value; }
        }

        protected override bool IsTextVisible
        {
            get { return false; }
        }

        protected override void LayoutContent()
        {
            base.LayoutContent();
            if (_Link == null)
                return;
            Rectangle text = GetTextBounds();
            int indent = Properties.Image == null ? 0 : Properties.Image.Width + 3;
            _Image.Bounds = new Rectangle(text.X, text.Y, indent, text.Height);
            _Link.Bounds = new Rectangle(text.X + indent, text.Y, Math.Max(0, text.Width - indent), text.Height);
        }

        protected override void UpdateDisplay()
        {
            base.UpdateDisplay();
            if (_Link == null || Properties == null)
                return;
            string text = Properties.GetDisplayText(EditValue);
            _Link.Text = text;
            _Image.Image = Properties.Image;
            if (!Properties.LinkColor.IsEmpty)
                _Link.LinkColor = Properties.LinkColor;
        }

        /// <summary>
        /// Opens the link: raises OpenLink (handlers may change or handle it) and starts the link with
        /// the shell.
        /// </summary>
        public void ShowBrowser()
        {
            Properties.RaiseClick(this, EventArgs.Empty);
            OpenLinkEventArgs args = new OpenLinkEventArgs(EditValue);
            Properties.RaiseOpenLink(this, args);
            if (args.Handled || args.EditValue == null)
                return;
            string link = Convert.ToString(args.EditValue, CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(link))
                return;
            try
            {
                Process.Start(link);
            }
            catch (Exception ex)
            {
                ErrorText = ex.Message;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && e.Control)
            {
                ShowBrowser();
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (_Link != null)
                _Link.Focus();
        }
    }

    /// <summary>
    /// A group of radio buttons, one per Properties.Items entry; the value is the chosen item's
    /// Value.
    /// </summary>
    public class RadioGroup : BaseEdit
    {
        private RadioButton[] _Buttons = new RadioButton[0];
        private bool _Updating;
        private int _LastIndex = -1;

        public event EventHandler SelectedIndexChanged;

        public RadioGroup()
        {
            SetStyle(ControlStyles.Selectable, false);
            BackColor = SystemColors.Control;
            OnPropertiesChanged();
        }

        public override string EditorTypeName
        {
            get { return "RadioGroup"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemRadioGroup Properties
        {
            get { return base.Properties as RepositoryItemRadioGroup; }
        }

        public int SelectedIndex
        {
            get { return Properties.Items.GetItemIndexByValue(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        }

        protected override bool EditValueEquals(object a, object b)
        {
            return Equals(a, b);
        }

        protected internal override void OnPropertiesChanged()
        {
            if (Properties != null)
                RebuildButtons();
            base.OnPropertiesChanged();
        }

        private void RebuildButtons()
        {
            RadioGroupItemCollection items = Properties.Items;
            SuspendLayout();
            bool same = items.Count == _Buttons.Length;
            for (int i = 0; same && i < items.Count; i++)
                same = _Buttons[i].Text == items[i].Description;
            if (!same)
            {
                foreach (RadioButton button in _Buttons)
                {
                    Controls.Remove(button);
                    button.Dispose();
                }
                _Buttons = new RadioButton[items.Count];
                for (int i = 0; i < items.Count; i++)
                {
                    RadioButton button = new RadioButton();
                    button.AutoSize = false;
                    button.Text = items[i].Description;
                    button.Tag = i;
                    button.CheckedChanged += OnButtonCheckedChanged;
                    ForwardEvents(button);
                    _Buttons[i] = button;
                    Controls.Add(button);
                }
            }
            for (int i = 0; i < _Buttons.Length; i++)
            {
                _Buttons[i].Enabled = items[i].Enabled;
                _Buttons[i].AutoCheck = !Properties.ReadOnly;
            }
            ResumeLayout(true);
            UpdateDisplay();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (_Buttons.Length == 0)
                return;
            Rectangle content = ContentBounds;
            content.Inflate(-2, -1);
            int columns = Properties.Columns > 0 ? Math.Min(Properties.Columns, _Buttons.Length) : _Buttons.Length;
            int rows = (_Buttons.Length + columns - 1) / columns;
            int width = Math.Max(1, content.Width / columns);
            int height = Math.Max(1, content.Height / rows);
            for (int i = 0; i < _Buttons.Length; i++)
            {
                int row = i / columns;
                int column = i % columns;
                _Buttons[i].Bounds = new Rectangle(content.X + column * width, content.Y + row * height, width, height);
            }
        }

        protected override void UpdateDisplay()
        {
            _Updating = true;
            try
            {
                int index = Properties == null ? -1 : SelectedIndex;
                for (int i = 0; i < _Buttons.Length; i++)
                    _Buttons[i].Checked = i == index;
            }
            finally
            {
                _Updating = false;
            }
        }

        private void OnButtonCheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = (RadioButton)sender;
            if (_Updating || !button.Checked)
                return;
            SelectedIndex = (int)button.Tag;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int index = SelectedIndex;
            if (index == _LastIndex)
                return;
            _LastIndex = index;
            EventHandler handler = SelectedIndexChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            int index = SelectedIndex;
            if (_Buttons.Length > 0)
                _Buttons[index >= 0 ? index : 0].Focus();
        }
    }

    /// <summary>
    /// A progress bar; the value (Position) lies between Properties.Minimum and Maximum.
    /// </summary>
    public class ProgressBarControl : BaseEdit
    {
        private readonly ProgressBar _Bar;

        public ProgressBarControl()
        {
            SetStyle(ControlStyles.Selectable, false);
            _Bar = new ProgressBar();
            _Bar.Dock = DockStyle.Fill;
            Controls.Add(_Bar);
            base.EditValue = 0;
            OnPropertiesChanged();
        }

        public override string EditorTypeName
        {
            get { return "ProgressBarControl"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemProgressBar Properties
        {
            get { return base.Properties as RepositoryItemProgressBar; }
        }

        public int Position
        {
            get
            {
                try
                {
                    return EditValue == null ? Properties.Minimum : Convert.ToInt32(EditValue, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return Properties.Minimum;
                }
            }
            set { EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value)); }
        }

        public void Increment(int value)
        {
            Position = Position + value;
        }

        public void PerformStep()
        {
            Increment(Properties.Step);
        }

        protected internal override void OnPropertiesChanged()
        {
            if (_Bar != null && Properties != null)
            {
                _Bar.Minimum = Math.Min(Properties.Minimum, Properties.Maximum);
                _Bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
                _Bar.Step = Properties.Step;
            }
            base.OnPropertiesChanged();
        }

        protected override void UpdateDisplay()
        {
            if (_Bar == null || Properties == null)
                return;
            _Bar.Value = Math.Max(_Bar.Minimum, Math.Min(_Bar.Maximum, Position));
        }
    }
}
