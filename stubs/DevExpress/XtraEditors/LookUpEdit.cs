// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The lookup, combo box and date editors: a hosted System.Windows.Forms.TextBox
// for typing (with auto-complete), and a ListView, ListBox or MonthCalendar in the drop-down.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// An editor whose value is picked from the rows of a data source.
    /// </summary>
    public class LookUpEditBase : PopupBaseEdit
    {
        private Keys _LastKey;

        public override string EditorTypeName
        {
            get { return "LookUpEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemLookUpEditBase Properties
        {
            get { return base.Properties as RepositoryItemLookUpEditBase; }
        }

        protected override string GetEditingText()
        {
            return GetDisplayingText();
        }

        protected override string GetDisplayingText()
        {
            RepositoryItemLookUpEditBase properties = Properties;
            if (EditValue == null || properties == null)
                return string.Empty;
            object row = properties.GetDataSourceRowByKeyValue(EditValue);
            return row == null ? string.Empty : properties.GetRowDisplayText(row);
        }

        protected override bool EditValueEquals(object a, object b)
        {
            return RepositoryItemLookUpEditBase.KeysEqual(a, b) && (a == null || a.GetType() == b.GetType());
        }

        /// <summary>
        /// The index of the selected row in the data source, or -1.
        /// </summary>
        [Browsable(false)]
        public int ItemIndex
        {
            get { return Properties.GetIndexByKeyValue(EditValue); }
            set
            {
                object row = Properties.GetRowByIndex(value);
                EditValue = row == null ? null : Properties.GetKeyValue(row);
            }
        }

        /// <summary>
        /// The data source row of the current value, or null.
        /// </summary>
        public object GetSelectedDataRow()
        {
            return Properties.GetDataSourceRowByKeyValue(EditValue);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            _LastKey = e.KeyCode;
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Typing looks for the first row whose search field starts with the text and selects it,
        /// completing the text (AutoComplete).
        /// </summary>
        protected override void OnUserTextChanged(string text)
        {
            RepositoryItemLookUpEdit properties = Properties as RepositoryItemLookUpEdit;
            if (text.Length == 0)
            {
                if (Properties.AllowNullInput != DefaultBoolean.False)
                    SetEditValueFromText(null);
                return;
            }
            if (properties == null || properties.SearchMode == SearchMode.OnlyInPopup)
                return;
            int index = properties.FindRowByPrefix(text);
            if (index < 0)
                return;
            object row = properties.GetRowByIndex(index);
            SetEditValueFromText(properties.GetKeyValue(row));
            if (_LastKey == Keys.Back || _LastKey == Keys.Delete)
                return;
            string display = properties.GetRowDisplayText(row);
            if (display.StartsWith(text, StringComparison.CurrentCultureIgnoreCase) && display != text)
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    if (MaskBox.Text != text)
                        return;
                    UpdateDisplayFromValue();
                    Select(text.Length, display.Length - text.Length);
                }));
            }
        }

        /// <summary>
        /// Rewrites the text from the current value (leaving a half-typed text behind).
        /// </summary>
        protected void UpdateDisplayFromValue()
        {
            UpdateDisplay();
        }

        protected override void OnEditorLostFocus()
        {
            base.OnEditorLostFocus();
            UpdateDisplayFromValue();
        }
    }

    public class LookUpEdit : LookUpEditBase
    {
        public override string EditorTypeName
        {
            get { return "LookUpEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemLookUpEdit Properties
        {
            get { return base.Properties as RepositoryItemLookUpEdit; }
        }

        protected override PopupBaseForm CreatePopupForm()
        {
            return Properties == null ? null : new PopupLookUpEditForm(this);
        }
    }

    /// <summary>
    /// A text editor with a drop-down list of items; the value is the chosen item or the typed
    /// text.
    /// </summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        private int _LastSelectedIndex = -1;
        private Keys _LastKey;

        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;

        public ComboBoxEdit()
        {
        }

        public override string EditorTypeName
        {
            get { return "ComboBoxEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemComboBox Properties
        {
            get { return base.Properties as RepositoryItemComboBox; }
        }

        protected override PopupBaseForm CreatePopupForm()
        {
            return Properties == null ? null : new PopupListBoxForm(this);
        }

        /// <summary>
        /// The index of the current value in Items, or -1.
        /// </summary>
        [Browsable(false)]
        public int SelectedIndex
        {
            get
            {
                RepositoryItemComboBox properties = Properties;
                if (properties == null || EditValue == null)
                    return -1;
                int index = properties.Items.IndexOf(EditValue);
                if (index >= 0)
                    return index;
                string text = Convert.ToString(EditValue, CultureInfo.CurrentCulture);
                for (int i = 0; i < properties.Items.Count; i++)
                {
                    if (Convert.ToString(properties.Items[i], CultureInfo.CurrentCulture) == text)
                        return i;
                }
                return -1;
            }
            set
            {
                RepositoryItemComboBox properties = Properties;
                EditValue = value >= 0 && value < properties.Items.Count ? properties.Items[value] : null;
            }
        }

        /// <summary>
        /// The chosen item; the typed text when it matches no item.
        /// </summary>
        [Browsable(false)]
        public object SelectedItem
        {
            get
            {
                int index = SelectedIndex;
                return index >= 0 ? Properties.Items[index] : EditValue;
            }
            set { EditValue = value; }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int index = SelectedIndex;
            if (index != _LastSelectedIndex)
            {
                _LastSelectedIndex = index;
                EventHandler handler = SelectedIndexChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
            EventHandler valueHandler = SelectedValueChanged;
            if (valueHandler != null)
                valueHandler(this, EventArgs.Empty);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            _LastKey = e.KeyCode;
            if (!e.Alt && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && !IsPopupOpen && Properties != null && !Properties.ReadOnly)
            {
                int count = Properties.Items.Count;
                if (count > 0)
                {
                    int index = SelectedIndex + (e.KeyCode == Keys.Down ? 1 : -1);
                    SelectedIndex = Math.Max(0, Math.Min(count - 1, index));
                    SelectAll();
                }
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Typed text becomes the value; with AutoComplete a matching item is taken and its text
        /// completed.
        /// </summary>
        protected override void OnUserTextChanged(string text)
        {
            RepositoryItemComboBox properties = Properties;
            if (properties == null)
                return;
            if (text.Length == 0)
            {
                SetEditValueFromText(properties.AllowNullInput == DefaultBoolean.False ? (object)string.Empty : null);
                return;
            }
            int index = properties.AutoComplete && _LastKey != Keys.Back && _LastKey != Keys.Delete ? properties.FindItemByPrefix(text) : -1;
            if (index < 0)
            {
                SetEditValueFromText(text);
                return;
            }
            object item = properties.Items[index];
            SetEditValueFromText(item);
            string itemText = Convert.ToString(item, CultureInfo.CurrentCulture) ?? string.Empty;
            if (itemText != text)
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    if (MaskBox.Text != text)
                        return;
                    UpdateDisplay();
                    MaskBox.Text = itemText;
                    Select(text.Length, itemText.Length - text.Length);
                }));
            }
        }
    }

    /// <summary>
    /// A combo box that adds each entered text to its items, most recent first.
    /// </summary>
    public class MRUEdit : ComboBoxEdit
    {
        public override string EditorTypeName
        {
            get { return "MRUEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMRUEdit Properties
        {
            get { return base.Properties as RepositoryItemMRUEdit; }
        }

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            if (Properties != null && EditValue != null)
                Properties.AddToMRU(Convert.ToString(EditValue, CultureInfo.CurrentCulture));
        }
    }

    /// <summary>
    /// A date editor: the value is a DateTime (or null), typed text is read on leaving the editor
    /// and the drop-down is a MonthCalendar.
    /// </summary>
    public class DateEdit : PopupBaseEdit
    {
        private string _PendingText;

        public DateEdit()
        {
        }

        public override string EditorTypeName
        {
            get { return "DateEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemDateEdit Properties
        {
            get { return base.Properties as RepositoryItemDateEdit; }
        }

        [Browsable(false)]
        public DateTime DateTime
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override PopupBaseForm CreatePopupForm()
        {
            return Properties == null ? null : new PopupDateEditForm(this);
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                if (value is string)
                {
                    DateTime parsed;
                    value = DateTime.TryParse((string)value, CultureInfo.CurrentCulture, DateTimeStyles.None, out parsed) ? (object)parsed : null;
                }
                base.EditValue = value;
            }
        }

        protected override void OnUserTextChanged(string text)
        {
            _PendingText = text;
        }

        /// <summary>
        /// Reads the typed text: a date, empty for null, anything else restores the old value.
        /// </summary>
        private void CommitPendingText()
        {
            string text = _PendingText;
            _PendingText = null;
            if (text == null)
                return;
            if (text.Trim().Length == 0)
            {
                EditValue = null;
                return;
            }
            DateTime date;
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                EditValue = date;
            else
                UpdateDisplay();
        }

        protected override void OnEditorLostFocus()
        {
            base.OnEditorLostFocus();
            CommitPendingText();
        }

        public override bool DoValidate()
        {
            CommitPendingText();
            return base.DoValidate();
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            CommitPendingText();
            base.OnValidating(e);
        }

        protected override void AcceptPopupValue(object value)
        {
            _PendingText = null;
            base.AcceptPopupValue(value);
        }
    }

    /// <summary>
    /// A numeric editor with up and down buttons; the value is a decimal.
    /// </summary>
    public class SpinEdit : ButtonEdit
    {
        public SpinEdit()
        {
            base.EditValue = 0m;
        }

        public override string EditorTypeName
        {
            get { return "SpinEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemSpinEdit Properties
        {
            get { return base.Properties as RepositoryItemSpinEdit; }
        }

        [Browsable(false)]
        public decimal Value
        {
            get
            {
                object value = EditValue;
                if (value == null)
                    return 0m;
                try
                {
                    return Convert.ToDecimal(value, CultureInfo.CurrentCulture);
                }
                catch (Exception)
                {
                    return 0m;
                }
            }
            set { EditValue = Properties.CheckRange(value); }
        }

        protected override object ParseEditText(string text)
        {
            if (text.Length == 0)
                return Properties.AllowNullInput == DefaultBoolean.True ? null : (object)0m;
            decimal number;
            if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out number))
                return Properties.IsFloatValue ? number : decimal.Truncate(number);
            return EditValue;
        }

        private void Step(int direction)
        {
            if (Properties.ReadOnly)
                return;
            Value = Value + direction * Properties.Increment;
            SelectAll();
        }

        protected override void OnClickButton(DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs buttonInfo)
        {
            if (buttonInfo.Button.Kind == ButtonPredefines.SpinUp || buttonInfo.Button.Kind == ButtonPredefines.Up)
                Step(1);
            else if (buttonInfo.Button.Kind == ButtonPredefines.SpinDown || buttonInfo.Button.Kind == ButtonPredefines.Down)
                Step(-1);
            base.OnClickButton(buttonInfo);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                Step(e.KeyCode == Keys.Up ? 1 : -1);
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (ContainsFocus)
                Step(e.Delta > 0 ? 1 : -1);
        }

        protected override void OnEditorLostFocus()
        {
            base.OnEditorLostFocus();
            if (EditValue != null)
                Value = Value;
        }
    }
}
