/*
 * Wraps an NcLookUpEdit with add and edit buttons so a generic entity form can bind an
 * entity-valued or enum-valued property. Values come in through LoadData or SetValue, which select
 * the value's Id or read the property by reflection. ExtractData and IsDataModified read the
 * selection back: enum properties use the raw selected value, and other properties use the entity
 * found in the data source by that value. Each button raises its event when it has subscribers;
 * otherwise it opens a generic entity form for the associated type. That form's refresh event
 * reloads the list and restores the selection. DefaultSelectedValue is the baseline that
 * IsModified compares against.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Client.Properties;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;

#endregion

namespace SyvaRex.Client.Widgets.Dx
{
    public partial class NcExtendedComboBox : XtraUserControl, IValidatable
    {
        private bool _ReadOnly;
        /// <summary>
        /// Wherever the code needs the entity type (opening forms, reloading, the enum check), the
        /// property's type wins when this is set, and _AssociatedType is used otherwise.
        /// </summary>
        private PropertyInfo _AssociatedProperty;
        private Type _AssociatedType;
        /// <summary>
        /// The baseline for IsModified, set only through DefaultSelectedValue.
        /// </summary>
        private object _DefaultSelectedValue;

        /// <summary>
        /// Chains to the property constructor with null, so both associated fields start null, and
        /// then shows both buttons.
        /// </summary>
        public NcExtendedComboBox()
            : this((PropertyInfo)null)
        {
            _AddItemButton.Visible = true;
            _EditItemButton.Visible = true;
        }

        public NcExtendedComboBox(PropertyInfo associatedProperty)
        {
            InitializeComponent();
            _AssociatedProperty = associatedProperty;
            // Cached so the type is still known if AssociatedProperty is later set to null.
            _AssociatedType = associatedProperty != null ? associatedProperty.PropertyType : null; // even if we are not going to use this information
            SetToolTip();
        }

        /// <summary>
        /// Leaves _AssociatedProperty null, so the type given here drives form opening, reloading
        /// and the enum check.
        /// </summary>
        public NcExtendedComboBox(Type associatedType)
        {
            InitializeComponent();
            _AssociatedType = associatedType;
            SetToolTip();
        }

        private void SetToolTip()
        {
            _ToolTip.SetToolTip(_AddItemButton, LocalizationManager.GetLocalizedText("AddItem"));
            _ToolTip.SetToolTip(_EditItemButton, LocalizationManager.GetLocalizedText("EditItem"));
        }

        public bool ReadOnly
        {
            get { return _ReadOnly; }
            // Disables the combo and both buttons together. Clearing ReadOnly re-enables both
            // buttons even if EnableEditAndAdd had been set to false on its own.
            set
            {
                _ReadOnly = value;
                _NcComboBox.Enabled = !value;
                EnableEditAndAdd = !value;
            }
        }

        public bool EnableEditAndAdd
        {
            // True only when both buttons are enabled; one disabled button makes this false.
            get { return _AddItemButton.Enabled && _EditItemButton.Enabled; }
            set
            {
                _AddItemButton.Enabled = value;
                _EditItemButton.Enabled = value;
            }
        }

        public bool VisibleEditAndAdd
        {
            // WinForms Visible reads false while the control's parent is not shown, so this can
            // return false right after being set to true.
            get { return _AddItemButton.Visible && _EditItemButton.Visible; }
            set
            {
                _AddItemButton.Visible = value;
                _EditItemButton.Visible = value;
            }
        }

        public bool IsRequiredField
        {
            get { return _NcComboBox.IsRequiredField; }
            set { _NcComboBox.IsRequiredField = value; }
        }

        public string ValueMember
        {
            get { return _NcComboBox.ValueMember; }
            set { _NcComboBox.ValueMember = value; }
        }

        public string DisplayMember
        {
            get { return _NcComboBox.DisplayMember; }
            set { _NcComboBox.DisplayMember = value; }
        }

        public object DataSource
        {
            get { return _NcComboBox.DataSource; }
            set { _NcComboBox.DataSource = value; }
        }

        public void SetSortedDataSource(IList dataSource)
        {
            _NcComboBox.SetSortedDataSource(dataSource);
        }


        public int SelectedIndex
        {
            get { return _NcComboBox.SelectedIndex; }
            set { _NcComboBox.SelectedIndex = value; }
        }

        public object SelectedValue
        {
            get { return _NcComboBox.SelectedValue; }
            set { _NcComboBox.SelectedValue = value; }
        }

        /// <summary>
        /// Returns null when the index is -1. Otherwise it looks up the selected value in the data
        /// source, which must be an IList or the cast throws.
        /// </summary>
        public object GetSelectedEntity()
        {
            IGenericBaseEntity entity = null;
            int selectedIndex = SelectedIndex;
            if (selectedIndex != -1)
            {
                object value = SelectedValue;
                entity = EntityUtils.GetInstance().FindEntityById((IList)DataSource, value);
            }
            return entity;
        }

        public object DefaultSelectedValue
        {
            get { return _DefaultSelectedValue; }
            set
            {
                _DefaultSelectedValue = value;
                // Selecting the default at once means IsModified reads false right after, as long
                // as the combo accepts the value.
                SelectedValue = value;
            }
        }

        /// <summary>
        /// If in default value the selected value was null return true if the current value is different
        ///  Otherwise return true if the current selected value is different from the default selected value.
        /// </summary>
        /// <returns>boolean</returns>
        public bool IsModified()
        {
            // With a null default, any non-null selection counts as modified. Otherwise Equals is
            // used, so a boxed 5 against a selected 5 is unmodified.
            if (_DefaultSelectedValue == null)
            {
                return (SelectedValue != null);
            }
            return !_DefaultSelectedValue.Equals(SelectedValue);
            
        }

        #region Validation

        /// <summary>
        /// validate the selected value if it's required has a non null value
        /// </summary>
        /// <returns> true if the selected value is non null, false otherwise. </returns>
        private bool ValidateRequiredField()
        {
            bool retValue = true;
            int selectedIndex = SelectedIndex;
            // Checks the index rather than the value, so a selected row counts as filled.
            if (selectedIndex == -1)
            {
                SetError("Value is required.");
                retValue = false;
            }
            else
            {
                // An empty message clears an error left by an earlier failed check.
                SetError("");
            }
            return retValue;
        }

        public bool Validate()
        {
            // Non-required fields always pass and leave any existing error as it is.
            if (!_NcComboBox.IsRequiredField)
            {
                return true;
            }
            return ValidateRequiredField();
        }

        public void SetError(string messages)
        {
            _NcComboBox.SetError(messages);
        }

        #endregion

        #region Events

        /// <summary>
        /// When this has subscribers, the default form opening in add mode is skipped.
        /// </summary>
        public event EventHandler AddItemEvent;

        private void _AddItemButton_Click(object sender, EventArgs e)
        {
            if (AddItemEvent == null)
            {
                // Add mode passes a null id.
                OpenGenericEntityComponent(_AssociatedProperty == null ? _AssociatedType : _AssociatedProperty.PropertyType, null, true, sender, e);
                return;
            }
            AddItemEvent(sender, e);
        }

        public event EventHandler EditItemEvent;

        private void _EditItemButton_Click(object sender, EventArgs e)
        {
            if (EditItemEvent == null)
            {
                // Edit mode passes the current SelectedValue as the entity id.
                OpenGenericEntityComponent(_AssociatedProperty == null ? _AssociatedType : _AssociatedProperty.PropertyType, _NcComboBox.SelectedValue, false, sender, e);
                return;
            }
            EditItemEvent(sender, e);
        }


        public void OpenGenericEntityComponent(Type entityType, object idEntity, bool addMode, object sender, EventArgs e)
        {
            // The form opening is wrapped in a delegate and handed to ExceptionEventHandler.Run
            // together with the original sender and arguments.
            ExceptionEventHandler.Run(delegate { OnOpenGenericEditForm(entityType, idEntity, addMode); }, sender, e);
        }

        private void OnOpenGenericEditForm(Type entityType, object idEntity, bool addMode)
        {
            // The cast throws if the factory's form does not implement
            // IEntityManageableWindowsComponent.
            var editEntityForm = (IEntityManageableWindowsComponent)ANcFactory.Instance().CreateGenericEntityForm(entityType, idEntity, addMode, false);
            // Subscribing before Show or ShowDialog lets refreshes raised while the form is open,
            // including a modal one, reload this list.
            SubcribeToChildFormEvents(editEntityForm);
            NcSplashScreen.Stop();
            editEntityForm.TopMost = NcApplication.LoggedUserSettings.TopMostGenericEntityForms;
            // User settings choose modal or modeless display; ShowDialog blocks until the form
            // closes.
            if (NcApplication.LoggedUserSettings.ShowDialogGenericEntityForms)
            {
                editEntityForm.ShowDialog();
            }
            else
            {
                editEntityForm.Show();
            }
        }

        /// <summary>
        /// The handler is added here and never removed in this class.
        /// </summary>
        public void SubcribeToChildFormEvents(IEntityManageableComponent editEntityForm)
        {
            ((IEntityManageableWindowsComponent)editEntityForm).RaiseRefreshData += OnGenericEntityFormRaiseRefreshData;
        }

        private void OnGenericEntityFormRaiseRefreshData(object sender, EventArgs e)
        {
            // Captures the selection before SetSortedDataSource replaces the list. It is restored
            // only if it was non-null, so an empty selection keeps whatever the new list yields.
            object value = _NcComboBox.SelectedValue;
            IList list = Remote.GetInstance().LoadEntityList(_AssociatedProperty == null ? _AssociatedType : _AssociatedProperty.PropertyType);
            SetSortedDataSource(list);
            if (value != null)
            {
                _NcComboBox.SelectedValue = value;
            }
        }

        #endregion


        /// <summary>
        /// The property's type takes precedence. Returns false when neither the property nor the
        /// type is set.
        /// </summary>
        public bool IsEnumWrapperComponent()
        {
            if (_AssociatedProperty != null)
            {
                return _AssociatedProperty.PropertyType.IsEnum;
            }
            if (_AssociatedType == null)
            {
                return false;
            }
            return _AssociatedType.IsEnum;
        }

        /// <summary>
        /// Only the getter is overridden, so assigning Text still uses the base setter and does not
        /// change the combo.
        /// </summary>
        public override string Text
        {
            get { return _NcComboBox.Text; }
        }

        public PropertyInfo AssociatedProperty
        {
            get { return _AssociatedProperty; }
            set { _AssociatedProperty = value; }
        }

        public Type AssociatedType
        {
            get { return _AssociatedType; }
            set { _AssociatedType = value; }
        }

        string IValidatable.Name
        {
            get { return base.Name; }
        }

        /// <summary>
        /// The result is ORed into the incoming isModified, so a true passed in stays true while it
        /// is chained across controls.
        /// </summary>
        public bool IsDataModified(Type clazz, IGenericBaseEntity entity, bool isModified)
        {
            if (IsEnumWrapperComponent())
            {
                // Maps a control name to a property name. For example, "_StatusControl" (length
                // 14) becomes Substring(1, 14-7-1=6), which is "Status". Any other name is used
                // unchanged.
                String name = (Name.StartsWith("_") && Name.EndsWith("Control")) ? Name.Substring(1, (Name.Length - "Control".Length) - 1) : Name;
                //the label must start with _ and end with Control
                int selectedIndex = SelectedIndex;
                object selectedEnumValue = null;
                if (selectedIndex != -1)
                {
                    selectedEnumValue = SelectedValue;
                }
                // If no property has that name, isModified is returned unchanged.
                PropertyInfo propertyInfo = clazz.GetProperty(name);
                if (propertyInfo != null)
                {
                    object value = propertyInfo.GetValue(entity, null);
                    isModified |= ObjectUtils.IsDifferent(selectedEnumValue, value);
                }
            }
            else
            {
                // An entity without an Id is compared against DefaultSelectedValue instead of its
                // property value.
                if (entity.Id == null)
                {
                    isModified |= IsModified();
                }
                else
                {
                    String name = (Name.StartsWith("_") && Name.EndsWith("Control")) ? Name.Substring(1, (Name.Length - "Control".Length) - 1) : Name;
                     
                    IGenericBaseEntity newManyToOneEntity = null;
                    int selectedIndex = SelectedIndex;
                    if (selectedIndex != -1)
                    {
                        object value = SelectedValue;
                        newManyToOneEntity = EntityUtils.GetInstance().FindEntityById((IList)DataSource, value);
                    }

                    PropertyInfo propertyInfo = clazz.GetProperty(name);
                    if (propertyInfo != null)
                    {
                        object value = propertyInfo.GetValue(entity, null);
                        // Compares the looked-up entity object, or null when nothing is selected,
                        // with the entity's current property value.
                        isModified |= ObjectUtils.IsDifferent(newManyToOneEntity, value);
                    }
                }
            }
            return isModified;
        }

        public void SetValue(IGenericBaseEntity entity, string propertyName)
        {
            // Reads the property by reflection; a null result clears the selection.
            object value = EntityUtils.GetInstance().GetEntityValueByReflection(entity, propertyName);
            SetValue(value);
        }

        private void SetValue(object value)
        {
            // Clears the selection by setting the index to -1 rather than assigning a null
            // SelectedValue.
            if (value == null)
            {
                SelectedIndex = -1;
                return;
            }
            SelectedValue = value;
        }

        public void SetValue(IGenericBaseEntity entity)
        {
            // Uses the same "_" and "Control" stripping as IsDataModified to find the property.
            String name = (Name.StartsWith("_") && Name.EndsWith("Control")) ? Name.Substring(1, (Name.Length - "Control".Length) - 1) : Name;
            object value = EntityUtils.GetInstance().GetEntityValueByReflection(entity, name);
            SetValue(value);
        }

        public void SetValueId(IGenericBaseEntity manyToOneEntity)
        {
            if (manyToOneEntity == null)
            {
                SelectedIndex = -1;
                return;
            }
            // Selects by Id, so ValueMember must name the Id member; LoadData defaults it to "Id".
            SelectedValue = manyToOneEntity.Id;
        }

        public void LoadData(object value, IList list)
        {
            // Both members are defaulted only when DisplayMember is empty. A set DisplayMember
            // leaves ValueMember as it is.
            if (String.IsNullOrEmpty(DisplayMember))
            {
                DisplayMember = "Name";
                ValueMember = "Id";
            }
            // The list is bound before selecting, so the Id can be matched against it.
            SetSortedDataSource(list);
            // A value that is not an IGenericBaseEntity becomes null through "as", which clears
            // the selection.
            SetValueId(value as IGenericBaseEntity);
        }

        public void ExtractData(DictionaryMap<string, object> map)
        {
            if (IsEnumWrapperComponent())
            {
                // The key is the unmodified control name (for example "_StatusControl"), unlike
                // the stripped name used by SetValue and IsDataModified.
                String name = Name;
                int selectedIndex = SelectedIndex;
                object enumValue = null;
                if (selectedIndex != -1)
                {
                    enumValue = SelectedValue;
                }
                // A null value is stored when nothing is selected.
                map.Put(name, enumValue);
            }
            else
            {
                String name = Name;
                IGenericBaseEntity manyToOneEntity = null;
                int selectedIndex = SelectedIndex;
                if (selectedIndex != -1)
                {
                    object value = SelectedValue;
                    // Like GetSelectedEntity, this requires DataSource to be an IList; an
                    // unmatched value gives whatever FindEntityById returns.
                    manyToOneEntity = EntityUtils.GetInstance().FindEntityById((IList)DataSource, value);
                }
                map.Put(name, manyToOneEntity);
            }
        }

    }
}
