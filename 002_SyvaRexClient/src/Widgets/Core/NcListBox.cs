using System.ComponentModel;
using ComponentFactory.Krypton.Toolkit;
using SyvaRex.Server.Common.Attributes.Validation;

namespace SyvaRex.Client.Widgets.Core
{
    /// <summary>
    /// The list box of the Krypton forms. A required list box is valid only with an item
    /// selected.
    /// </summary>
    public class NcListBox : KryptonListBox, IValidatable
    {
        private IContainer components;
        protected NcErrorProvider _NcErrorProvider;
        protected bool _IsRequiredField;

        public NcListBox()
        {
            InitializeComponent();
        }

        public NcListBox(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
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

        public void SetError(string messages)
        {
            _NcErrorProvider.SetError(this, messages);
        }

        public bool Validate()
        {
            if (_IsRequiredField && SelectedIndex < 0)
            {
                _NcErrorProvider.SetError(this, "Value is required.");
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
