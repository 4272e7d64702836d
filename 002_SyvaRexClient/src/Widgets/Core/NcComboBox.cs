using System;
using System.Collections;
using System.ComponentModel;
using ComponentFactory.Krypton.Toolkit;
using SyvaRex.Server.Common.Attributes.Validation;

namespace SyvaRex.Client.Widgets.Core
{
    /// <summary>
    /// The combo box of the Krypton forms and filters. A required combo box is valid only with
    /// an item selected.
    /// </summary>
    public class NcComboBox : KryptonComboBox, IComboBox, IValidatable
    {
        private IContainer components;
        protected NcErrorProvider _NcErrorProvider;
        protected bool _IsRequiredField;

        public NcComboBox()
        {
            InitializeComponent();
            _NcErrorProvider.SetDefaultsForInternalAppearance(this);
        }

        public NcComboBox(IContainer container)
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
        /// The value the combo box is preset to, kept for the forms that compare against it.
        /// </summary>
        public object DefaultSelectedValue { get; set; }

        /// <summary>
        /// Binds the list, sorted first (ignoring case) when its items are comparable.
        /// </summary>
        public void SetSortedDataSource(IList dataSource)
        {
            if (dataSource != null && dataSource.Count > 0 && dataSource[0] is IComparable)
            {
                ArrayList.Adapter(dataSource).Sort(new CaseInsensitiveComparer());
            }
            DataSource = dataSource;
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
