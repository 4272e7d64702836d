/*
 * A user control that pairs a multiline memo edit with an expand button. Clicking the button opens
 * a text-edit dialog built by the factory, and when that dialog raises its text-fill event, its
 * rich text is copied back into the memo. Read-only state, required flag, value type, value, text
 * and error display all forward to the inner memo edit, so the control acts as a single field.
 * IsDataModified and ExtractData both use the control's Name, which has to match a property of the
 * entity.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using SyvaRex.Client.Common;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Widgets.Core
{
    public partial class NcExpandableMemoEdit : UserControl, IValidatable
    {
        private bool _ReadOnly;

        public NcExpandableMemoEdit()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so the localized text replaces the literal tooltip
            // the designer set.
            _ToolTip.SetToolTip(_ExpandButton, LocalizationManager.GetLocalizedText("ExpandInputControl"));
        }


        private void _ExpandButton_Click(object sender, EventArgs e)
        {
            var memoForm = ANcFactory.Instance().CreateTextEditForm(_NcMemoEdit.Text);
            // The handler is attached before ShowDialog because ShowDialog blocks until the dialog
            // closes, and any fill raised while it is open must already be handled.
            SubcribeToMemoFormEvents(memoForm);
            memoForm.ShowDialog();
        }

        private void SubcribeToMemoFormEvents(Client.Common.Presentation.Forms.ITextEditForm memoForm)
        {
            memoForm.RaiseTextFill += OnRaiseTextFill;
        }

        private void OnRaiseTextFill(Object sender, EventArgs e)
        {
            // The sender is cast to the concrete TextEditForm to read RichText, which the
            // interface reference is not used for here.
            var memoForm = (TextEditForm) sender;
            _NcMemoEdit.Text = memoForm.RichText;
        }

        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                _ReadOnly = value;
                _NcMemoEdit.ReadOnly = value;

                // Disabling the button stops the dialog from writing into a read-only memo.
                _ExpandButton.Enabled = !value;
            }
        }

        public bool IsRequiredField
        {
            get
            {
                return _NcMemoEdit.IsRequiredField;
            }
            set { _NcMemoEdit.IsRequiredField = value; }
        }


        public Type ValueType
        {
            get
            {
                return _NcMemoEdit.ValueType;
            }
            set
            {
                _NcMemoEdit.ValueType = value;
            }
        }

        public Object Value
        {
            get
            {
                return _NcMemoEdit.Value;
            }
            set
            {
                _NcMemoEdit.Value = value;
            }
        }

        public override string Text
        {
            get
            {
                return _NcMemoEdit.Text;
            }
            set
            {
                _NcMemoEdit.Text = value;
            }
        }

        public void SetError(string messages)
        {
            _NcMemoEdit.SetError(messages);
        }

        public bool IsEntered()
        {
            // Null or empty text counts as not entered, while whitespace alone counts as entered.
            return !string.IsNullOrEmpty(Text);
        }

        public bool IsDataModified(Type clazz, IGenericBaseEntity entity, bool isModified)
        {
            // A null Id marks a new row. The incoming flag is OR-ed, so an earlier true is kept.
            if (entity.Id == null)
            {
                // new row
                isModified |= IsEntered();
            }
            else
            {
                String name = Name;
                Object newValue = Value;

                // The control's Name must equal a public property of clazz, or pi is null.
                PropertyInfo pi = clazz.GetProperty(name);
                Object dbValue = pi.GetValue(entity, null);

                isModified = ObjectUtils.IsStringModified(isModified, newValue, dbValue);
            }
            return isModified;
        }

        public void ExtractData(DictionaryMap<string, Object> map)
        {
            map.Put(Name, Value);
        }

        #region Implementation of IValidatable

        bool IValidatable.Validate()
        {
            // Forwards to the inherited container Validate.
            return Validate();
        }

        string IValidatable.Name
        {
            get { return Name; }
        }

        #endregion
    }
}
