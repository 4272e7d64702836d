using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SyvaRex.Client.Properties;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Client.Widgets.Core;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Widgets.Dx
{
    /// <summary>
    /// Lookup editor bound to entity or DTO lists by Id/Name, with required-field checks shown
    /// through an error provider.
    /// </summary>
    public class NcLookUpEdit : LookUpEdit, IComboBox, IValidatable
    {
        #region Member Variables

        IContainer components;
        NcErrorProvider _NcErrorProvider;
        protected bool _IsRequiredField = false;
        object _DefaultSelectedValue;

        #endregion  //Member Variables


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
            // NcLookUpEdit
            //
            ((System.ComponentModel.ISupportInitialize)(this._NcErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.Cursor = Cursors.Arrow;
        }

        #endregion
        #endregion  // Generated Code

        #region Constructors and Initialization

        public NcLookUpEdit()
            : base()
        {
            InitializeComponent();
            // Any failure while setting defaults is swallowed, so the control is still created.
            try
            {
                _NcErrorProvider.SetDefaultsForInternalAppearance(this);
                Properties.NullText = null;
                // Binding defaults: the edit value is the item's Id and the text is its Name.
                ValueMember = "Id";
                DisplayMember = "Name";
            }
            catch (Exception)
            {
            }
        }

        //-------------------------------------------------------
        public NcLookUpEdit(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();

            Properties.NullText = null;
        }

        #endregion  // Constructors and Initialization

        #region Properties

        public string ValueMember
        {
            get { return Properties.ValueMember; }
            set { Properties.ValueMember = value; }
        }

        public string DisplayMember
        {
            get { return Properties.DisplayMember; }
            set { Properties.DisplayMember = value; }
        }
        #endregion  //Properties

        #region Public Methods
        //----------------------------------------------------------------
        public void AddDataSourceItem(Object item)
        {
            // Creates and binds an ArrayList when there is no source; otherwise it assumes the
            // existing source is an IList. An item already in the list is not added again.
            IList items = Properties.DataSource == null ? new ArrayList() : (IList)Properties.DataSource;
            Properties.DataSource = items;
            if (!items.Contains(item))
            {
                items.Add(item);
            }
            if (items.Count > 0)
            {
                AddLookUpColumnInfo();
            }
        }

        //------------------------------------------------------------------------------------
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Object DataSource                { get { return Properties.DataSource; }  set { Properties.DataSource = value; } }

        //------------------------------------------------------------------------------------
        public Object GetData(int id)
        {
            // Returns the first item whose Id equals id, or null. Because the boxed int is
            // compared with Equals, an Id of another numeric type (for example long) never
            // matches.
            if (DataSource != null)
            {
                foreach (Object itemEntity in (IEnumerable)DataSource)
                {
                    if (itemEntity != null && itemEntity is GenericBaseEntity && ((GenericBaseEntity)itemEntity).Id.Equals(id))
                    {
                        return itemEntity;
                    }
                    else if (itemEntity != null && itemEntity is GenericBaseDTO && ((GenericBaseDTO)itemEntity).Id.Equals(id))
                    {
                        return itemEntity;
                    }
                }
            }
            return null;
        }

        //------------------------------------------------------------------------------------
        public int SelectedIndex
        {
            get
            {
                Object editValue = this.EditValue;
                int i = 0;
                if (DataSource != null)
                {
                    foreach (Object itemEntity in (IEnumerable)DataSource)
                    {
                        if (itemEntity != null && itemEntity is GenericBaseEntity && ((GenericBaseEntity)itemEntity).Id.Equals(editValue))
                        {
                            return i;
                        }
                        else if (itemEntity != null && itemEntity is GenericBaseDTO && ((GenericBaseDTO)itemEntity).Id.Equals(editValue))
                        {
                            return i;
                        }

                        ++i;
                    }
                }
                return -1;
            }
            // Assigns the item itself, not its Id, to EditValue; an out-of-range index (including
            // -1) leaves the value unchanged.
            set
            {
                int indexToSelect = value;
                int i = 0;
                if (DataSource != null)
                {
                    foreach (Object itemEntity in (IEnumerable)DataSource)
                    {
                        if (i.Equals(indexToSelect))
                            this.EditValue = itemEntity;
                        ++i;
                    }
                }
            }
        }

        //------------------------------------------------------------------------------------
        public object GetSelectedEntity()
        {
            Object selectedEntity = null;

            // Looks the entity up by the selected value only when that value matched an item's Id.
            int selIndex = SelectedIndex;
            if (selIndex != -1)
            {
                Object selectedValue = this.SelectedValue;
                selectedEntity = EntityUtils.GetInstance().FindEntityById((IList)DataSource, selectedValue);
            }

            return selectedEntity;
        }

        //------------------------------------------------------------------------------------
        public Object SelectedValue             { get { return this.EditValue; }        set { this.EditValue = value; } }

        //------------------------------------------------------------------------------------
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Object SelectedItem              { get { return this.EditValue; }        set { this.EditValue = value; } }

        //------------------------------------------------------------------------------------
        public void SetSortedDataSource(IList dataSource)
        {
            if (dataSource != null && dataSource.Count > 0)
            {
                object item = dataSource[0];
                if (item.GetType().GetInterface("IComparable") != null)
                {
                    ArrayList.Adapter(dataSource).Sort(new CaseInsensitiveComparer());
                }

                DataSource = dataSource;
                AddLookUpColumnInfo();
            }
            else
            {
                DataSource = null;
            }
        }

        //------------------------------------------------------------------------------------
        private void AddLookUpColumnInfo()
        {
            LookUpColumnInfoCollection _Columns = this.Properties.Columns;
            if (_Columns.Count == 0)
            {
                _Columns.Add(new LookUpColumnInfo(DisplayMember, "", 0));
            }
        }

        //------------------------------------------------------------------------------------
        #region IValidatable Members

        public bool IsRequiredField
        {
            get { return _IsRequiredField; }
            set
            {
                // Attaches the handler only when the value is true and removes it when false;
                // setting true twice attaches it twice.
                _IsRequiredField = value;
                if (_IsRequiredField)
                {
                    Validating += new CancelEventHandler(BasicTextBox_Validating);
                }
                else
                {
                    Validating -= new CancelEventHandler(BasicTextBox_Validating);
                }
            }
        }

        //------------------------------------------------------------------------------------
        private void BasicTextBox_Validating(object sender, CancelEventArgs e)
        {
            ValidateRequiredField();
        }

        //------------------------------------------------------------------------------------
        private bool ValidateRequiredField()
        {
            bool isValid = true;
            // Required means the edit value must match the Id of an item in the data source, not
            // just be non-null.
            if (SelectedIndex == -1)
            {
                _NcErrorProvider.SetError(this, "Value is required.");
                isValid = false;
            }
            else
            {
                // An empty message clears any error shown earlier.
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

        #endregion

        //------------------------------------------------------------------------------------
        public Object DefaultSelectedValue      {   get { return _DefaultSelectedValue; }   set { _DefaultSelectedValue = value; SelectedValue = value; } }

        //------------------------------------------------------------------------------------
        public bool IsValueModified()
        {
            // With no default, any selected value counts as a modification.
            if (_DefaultSelectedValue != null)
            {
                return !_DefaultSelectedValue.Equals(this.SelectedValue);
            }
            else
            {
                return this.SelectedValue != null;
            }
        }

        //------------------------------------------------------------------------------------
        public bool IsEmpty()
        {
            // True only for a bound list with no items; an unbound control is not empty.
            return this.DataSource != null && ((IList)this.DataSource).Count == 0;
        }

        //------------------------------------------------------------------------------------
        public void SetNcLookUpEdit(object value, IList list)
        {
            // The list must be bound before the value is set, or the new Id would not resolve to
            // an item.
            SetSortedDataSource(list);
            SetNcLookUpEditValue(value);
        }

        //------------------------------------------------------------------------------------
        public void SetNcLookUpEditValue(object value)
        {
            // For null, the SelectedIndex setter with -1 matches no index, so the current value is
            // kept.
            if (value == null)
            {
                SelectedIndex = -1;
                return;
            }

            // Other value types are ignored; only entities and DTOs select by their Id.
            if (value is GenericBaseEntity)
                SelectedValue = ((GenericBaseEntity)value).Id;
            if (value is GenericBaseDTO)
                SelectedValue = ((GenericBaseDTO)value).Id;
        }
        #endregion  //Public Methods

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
        #region IValidatable Members


        string IValidatable.Name
        {
            get { return Name; }
        }

        #endregion
   }
}
