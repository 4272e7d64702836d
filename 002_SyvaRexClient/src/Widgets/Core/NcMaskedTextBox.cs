using System;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using SyvaRex.Server.Common.Attributes.Validation;

namespace SyvaRex.Client.Widgets.Core
{
    /// <summary>
    /// A masked text box (passwords, formatted numbers) that validates like NcTextEdit: a
    /// required field must not be empty, and with a ValueType the text must parse as that type.
    /// </summary>
    public class NcMaskedTextBox : KryptonMaskedTextBox, IValidatable
    {
        private IContainer components;
        protected NcErrorProvider _NcErrorProvider;
        protected bool _IsRequiredField;

        public NcMaskedTextBox()
        {
            InitializeComponent();
            _NcErrorProvider.SetDefaultsForInternalAppearance(this);
        }

        public NcMaskedTextBox(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            _NcErrorProvider.SetDefaultsForInternalAppearance(this);
        }

        private void InitializeComponent()
        {
            components = new Container();
            _NcErrorProvider = new NcErrorProvider(components);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public bool IsRequiredField
        {
            get { return _IsRequiredField; }
            set { _IsRequiredField = value; }
        }

        /// <summary>
        /// The type the text must parse as, or null for plain text; the masked text box's
        /// ValidatingType under the name the other edit widgets use.
        /// </summary>
        public Type ValueType
        {
            get { return ValidatingType; }
            set { ValidatingType = value; }
        }

        /// <summary>
        /// The text as an object of ValueType, or the text itself without a ValueType. Text that
        /// does not parse gives null.
        /// </summary>
        public object Value
        {
            get { return ValueType == null ? Text : ValidateText(); }
            set { Text = value == null ? null : value.ToString(); }
        }

        public void SetError(string messages)
        {
            _NcErrorProvider.SetError(this, messages);
        }

        public bool Validate()
        {
            if (_IsRequiredField && String.IsNullOrEmpty(Text))
            {
                _NcErrorProvider.SetError(this, "Value is required.");
                return false;
            }

            if (ValueType != null && !String.IsNullOrEmpty(Text) && ValidateText() == null)
            {
                _NcErrorProvider.SetError(this, "Format error.");
                return false;
            }

            _NcErrorProvider.SetError(this, "");
            return true;
        }

        string IValidatable.Name
        {
            get { return Name; }
        }
    }
}
