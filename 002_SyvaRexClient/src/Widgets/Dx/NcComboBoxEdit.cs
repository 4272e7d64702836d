using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SyvaRex.Client.Properties;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Client.Widgets.Core;

namespace SyvaRex.Client.Widgets.Dx
{
    /// <summary>
    /// Combo box filled directly with entity objects through Items; the IComboBox members tied to a
    /// data source are stubs.
    /// </summary>
    public class NcComboBoxEdit : ComboBoxEdit, IComboBox
    {
        #region Member Variables

        protected bool _IsRequiredField = false;
        object _DefaultSelectedValue;
        private IContainer components;
        private NcErrorProvider _NcErrorProvider;

        #endregion  //Member Variables

        #region Constructors and Initialization
        public NcComboBoxEdit() : base()
        {
            InitializeComponent();
            _NcErrorProvider.SetDefaultsForInternalAppearance(this);
            Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
        }

        //------------------------------------------------------------------------------------
        public NcComboBoxEdit(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
            // Parent is normally still null at construction time, in which case the error provider
            // gets no container control.
            _NcErrorProvider.ContainerControl = (ContainerControl)Parent;
            _NcErrorProvider.SetDefaultsForInternalAppearance(this);
            Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
        }

        #endregion  // Constructors and Initialization

        #region Public Methods

        //------------------------------------------------------------------------------------
        public void SetSortedDataSource(IList dataSource)
        {
            // Appends to Items without clearing them, so a second call adds the items again; a
            // null or empty list changes nothing.
            if (dataSource != null && dataSource.Count > 0)
            {
                object item = dataSource[0];
                if (item.GetType().GetInterface("IComparable") != null)
                {
                    ArrayList.Adapter(dataSource).Sort(new CaseInsensitiveComparer());
                }

                foreach (Object entity in dataSource)
                {
                    Properties.Items.Add(entity);
                }
            }
        }

        #endregion  //Public Methods

        #region IValidatable Members

        public bool IsRequiredField
        {
            get { return _IsRequiredField; }
            set
            {
                _IsRequiredField = value;
                if (_IsRequiredField)
                {
                    Validating += new CancelEventHandler(BasicComboBoxEdit_Validating);
                }
                else
                {
                    Validating -= new CancelEventHandler(BasicComboBoxEdit_Validating);
                }
            }
        }

        //------------------------------------------------------------------------------------
        private void BasicComboBoxEdit_Validating(object sender, CancelEventArgs e)
        {
            ValidateRequiredField();
        }

        //------------------------------------------------------------------------------------
        private bool ValidateRequiredField()
        {
            bool isValid = true;
            // Required means an item from the list is selected; typed text that matches no item
            // fails.
            if (SelectedIndex == -1)
            {
                _NcErrorProvider.SetError(this, Resources.ErrorProviderDataRequired);
                isValid = false;
            }
            else
            {
                _NcErrorProvider.SetError(this, "");
            }

            return isValid;
        }


        //------------------------------------------------------------------------------------
        public bool Validate()
        {
            if (!_IsRequiredField)
                return true;

            return ValidateRequiredField();
        }

        //------------------------------------------------------------------------------------
        public void SetError(String messages)
        {
            _NcErrorProvider.SetError(this, messages);
        }

        #endregion  //IValidatable Members

        #region IComboBox Members

        //------------------------------------------------------------------------------------
        public Object DefaultSelectedValue
        {
            get { return _DefaultSelectedValue; }
            // Setting a default also selects it, so IsValueModified reports false straight
            // afterwards.
            set { _DefaultSelectedValue = value; SelectedItem = value; }
        }

        //------------------------------------------------------------------------------------
        public String ValueMember { get { return null; } set { /* Not used */ } }

        //------------------------------------------------------------------------------------
        public String DisplayMember { get { return null; } set { /* Not used */ } }

        //------------------------------------------------------------------------------------
        public Object DataSource { get { return null; } set { /* Not used */ } }

        //------------------------------------------------------------------------------------
        public Object SelectedValue { get { return null; } set { /* Not used */ } }

        //------------------------------------------------------------------------------------
        public bool IsValueModified()
        {
            if (_DefaultSelectedValue != null)
            {
                return !_DefaultSelectedValue.Equals(this.SelectedItem);
            }
            else
            {
                return this.SelectedItem != null;
            }
        }

        //------------------------------------------------------------------------------------
        public bool IsDataModified(Type clazz, IGenericBaseEntity entity, bool isModified)
        {
            // A new entity (null Id) is compared with the default; an existing one is compared
            // with the entity's stored property value.
            if (entity.Id == null)
            {
                isModified |= IsValueModified();
            }
            else
            {
                // A name like "_CustomerControl" maps to the property "Customer"; it is used to
                // read the old value by reflection.
                String propertyName = Name.StartsWith("_") && Name.EndsWith("Control") ? Name.Substring(1, Name.Length - "Control".Length - 1) : Name;
                IGenericBaseEntity selectedObj = null;
                int selectedIndx = SelectedIndex;
                if (selectedIndx != -1)
                {
                    // SelectedValue and DataSource always return null here, so the lookup receives
                    // a null list and key.
                    Object keyVal = SelectedValue;
                    selectedObj =  EntityUtils.GetInstance().FindEntityById((IList)DataSource, keyVal);
                }
                PropertyInfo prop = clazz.GetProperty(propertyName);
                Object oldVal = prop.GetValue(entity, null);
                // Combined with |= so one modified control marks the whole form as modified.
                isModified |= ObjectUtils.IsDifferent(selectedObj, oldVal);
            }
            
            return isModified;
        }

        //------------------------------------------------------------------------------------
        public void ExtractData(DictionaryMap<String, Object> map)
        {
            // Uses the raw control name as the key, unlike IsDataModified, which strips the
            // underscore and the "Control" suffix.
            String propertyName = Name;

            IGenericBaseEntity selectedObj = null;
            int selectedIndx = SelectedIndex;
            if (selectedIndx != -1)
            {
                Object keyVal = SelectedValue;
                selectedObj = EntityUtils.GetInstance().FindEntityById((IList)DataSource, keyVal);
            }
            map.Put(propertyName, selectedObj);
        }


        #region Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //------------------------------------------------------------------------------------
        #region Component Designer generated code

        /// <summary>
        /// Required method to properly display component in the designer
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _NcErrorProvider = new NcErrorProvider(components);
            ((System.ComponentModel.ISupportInitialize)(this._NcErrorProvider)).BeginInit();
            this.SuspendLayout();
            //
            // NcComboBoxEdit
            //
            ((System.ComponentModel.ISupportInitialize)(this._NcErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion  // Generated Code

        #region IComboBox Members


        string IComboBox.Name
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        int IComboBox.TabIndex
        {
            get
            {
                return TabIndex;
            }
            set
            {
                TabIndex = value;
            }
        }

        string IComboBox.SelectedText
        {
            get
            {
                return SelectedText;
            }
            set
            {
                SelectedText = value;
            }
        }

        #endregion
        #endregion
    }
}
