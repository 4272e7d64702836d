/*
 * Wraps an NcComboBox with add and edit buttons, so a form field can pick a related entity or an
 * enum value, open a generic entity form to create or change one, and reload its list afterwards.
 * The associated property or type, set by a constructor or the AssociatedProperty setter, decides
 * which entity type the buttons open and reload, and whether the value is treated as an enum; when
 * a property is set, its type is used instead of the type. Callers fill the control with LoadData
 * or DataSource, set its current value with the SetValue methods, then use Validate,
 * IsDataModified and ExtractData to check it and read it back, keyed by the control's Name.
 * Subscribers to AddItemEvent or EditItemEvent replace the built-in form opening.
 */
using System;
using System.Windows.Forms;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Properties;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;
using System.Collections;
using System.Reflection;
using System.Drawing;
using SyvaRex.Server.Common.Core.Collections;
using System.ComponentModel;
using System.Collections.Generic;

namespace SyvaRex.Client.Widgets.Core
{
    public class NcExtendedComboBox : UserControl, IValidatable
    {
        #region Componets

        private System.ComponentModel.IContainer components;
        private NcComboBox _NcComboBox;
        private NcButton _AddItemButton;
        private NcButton _EditItemButton;
        private ToolTip _ToolTip;

        private bool _ReadOnly;

        /// <summary>
        /// Set by the PropertyInfo constructor or the AssociatedProperty setter; when non-null, its
        /// PropertyType is used instead of _AssociatedType.
        /// </summary>
        private PropertyInfo _AssociatedProperty;
        private readonly Type _AssociatedType;

        /// <summary>
        /// Baseline that IsModified compares against; null means any selection counts as a change.
        /// </summary>
        private object _DefaultSelectedValue;

        #endregion Componets

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Componet Code

        /// <summary>
        /// The literal tooltip texts set here are replaced by localized ones in SetToolTip, which
        /// each constructor calls afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._NcComboBox = new SyvaRex.Client.Widgets.Core.NcComboBox(this.components);
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._EditItemButton = new SyvaRex.Client.Widgets.Core.NcButton();
            this._AddItemButton = new SyvaRex.Client.Widgets.Core.NcButton();
            this.SuspendLayout();
            // 
            // _NcComboBox
            // 
            this._NcComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._NcComboBox.FormattingEnabled = true;
            this._NcComboBox.IsRequiredField = false;
            this._NcComboBox.Location = new System.Drawing.Point(0, 0);
            this._NcComboBox.Name = "_NcComboBox";
            this._NcComboBox.Size = new System.Drawing.Size(121, 21);
            this._NcComboBox.TabIndex = 0;
            // 
            // _EditItemButton
            // 
            this._EditItemButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
            this._EditItemButton.Image = global::SyvaRex.Client.Properties.Resources.grey_edit_16;
            this._EditItemButton.Location = new System.Drawing.Point(143, 0);
            this._EditItemButton.Name = "_EditItemButton";
            this._EditItemButton.Size = new System.Drawing.Size(21, 21);
            this._EditItemButton.TabIndex = 1;
            this._ToolTip.SetToolTip(this._EditItemButton, "Edit selected item...");
            this._EditItemButton.UseVisualStyleBackColor = true;
            this._EditItemButton.Click += new System.EventHandler(this._EditItemButton_Click);
            // 
            // _AddItemButton
            // 
            this._AddItemButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
            this._AddItemButton.Image = global::SyvaRex.Client.Properties.Resources.grey_add_16;
            this._AddItemButton.Location = new System.Drawing.Point(122, 0);
            this._AddItemButton.Name = "_AddItemButton";
            this._AddItemButton.Size = new System.Drawing.Size(21, 21);
            this._AddItemButton.TabIndex = 1;
            this._ToolTip.SetToolTip(this._AddItemButton, "Add new item...");
            this._AddItemButton.UseVisualStyleBackColor = true;
            this._AddItemButton.Click += new System.EventHandler(this._AddItemButton_Click);
            // 
            // NcExtendedComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._EditItemButton);
            this.Controls.Add(this._AddItemButton);
            this.Controls.Add(this._NcComboBox);
            this.Name = "NcExtendedComboBox";
            this.Size = new System.Drawing.Size(164, 21);
            this.ResumeLayout(false);

        }

        #region Event methods

        /// <summary>
        /// When either event has a subscriber, the matching button raises it instead of opening the
        /// generic entity form.
        /// </summary>
        public event EventHandler AddItemEvent;
        public event EventHandler EditItemEvent;

        #endregion

        #endregion Componet Code

        #region Constructors

        /// <summary>
        /// Chains to the PropertyInfo constructor with null, so no type is associated until
        /// AssociatedProperty is set, then makes both buttons visible.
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
            this._AssociatedProperty = associatedProperty;
            this._AssociatedType = (associatedProperty != null) ? associatedProperty.PropertyType : null;
            SetToolTip();
        }

        /// <summary>
        /// Leaves _AssociatedProperty null, so the given type alone drives the buttons, the refresh
        /// and the enum check.
        /// </summary>
        public NcExtendedComboBox(Type associatedType)
        {
            InitializeComponent();
            this._AssociatedType = associatedType;
            SetToolTip();
        }

        /// <summary>
        /// Must run after InitializeComponent, which creates _ToolTip and both buttons.
        /// </summary>
        private void SetToolTip()
        {
            _ToolTip.SetToolTip(_AddItemButton, LocalizationManager.GetLocalizedText("AddItem"));
            _ToolTip.SetToolTip(_EditItemButton, LocalizationManager.GetLocalizedText("EditItem"));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setting true disables the combo box and both buttons; setting false re-enables all
        /// three, overriding any earlier EnableEditAndAdd value.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return _ReadOnly;
            }
            set
            {
                _ReadOnly = value;
                _NcComboBox.Enabled = !value;
                this.EnableEditAndAdd = !value;
            }
        }

        /// <summary>
        /// Reads true only when both buttons are enabled; the setter applies one value to both.
        /// </summary>
        public bool EnableEditAndAdd
        {
            get
            {
                return _AddItemButton.Enabled && _EditItemButton.Enabled;
            }
            set
            {
                _AddItemButton.Enabled = value;
                _EditItemButton.Enabled = value;
            }
        }

        /// <summary>
        /// Reads true only when both buttons are visible; the setter shows or hides both together.
        /// </summary>
        public bool VisibleEditAndAdd
        {
            get
            {
                return _AddItemButton.Visible && _EditItemButton.Visible;
            }
            set
            {
                _AddItemButton.Visible = value;
                _EditItemButton.Visible = value;
            }
        }

        public bool IsRequiredField
        {
            get
            {
                return _NcComboBox.IsRequiredField;
            }

            set
            {
                _NcComboBox.IsRequiredField = value;
            }
        }

        public string ValueMember
        {
            get
            {
                return _NcComboBox.ValueMember;
            }

            set
            {
                _NcComboBox.ValueMember = value;
            }
        }

        public string DisplayMember
        {
            get
            {
                return _NcComboBox.DisplayMember;
            }

            set
            {
                _NcComboBox.DisplayMember = value;
            }
        }

        public object DataSource
        {
            get
            {
                return _NcComboBox.DataSource;
            }

            set
            {
                _NcComboBox.DataSource = value;
            }
        }

        public void SetSortedDataSource(IList dataSource)
        {
            _NcComboBox.SetSortedDataSource(dataSource);
        }

        public int SelectedIndex
        {
            get
            {
                return _NcComboBox.SelectedIndex;
            }

            set
            {
                _NcComboBox.SelectedIndex = value;
            }
        }

        public object SelectedValue
        {
            get
            {
                return _NcComboBox.SelectedValue;
            }

            set
            {
                _NcComboBox.SelectedValue = value;
            }
        }

        /// <summary>
        /// Setting it also selects that value, so IsModified reports false for as long as the combo
        /// box keeps that selection.
        /// </summary>
        public object DefaultSelectedValue
        {
            get
            {
                return this._DefaultSelectedValue;
            }

            set
            {
                this._DefaultSelectedValue = value;
                SelectedValue = value;
            }
        }



        /// <summary>
        /// With a default, compares it by Equals against the current SelectedValue, e.g. default 5
        /// and selection 5 gives false; without a default, any non-null selection counts as
        /// modified.
        /// </summary>
        public bool IsModified()
        {
            if (_DefaultSelectedValue != null)
            {
                return !this._DefaultSelectedValue.Equals(SelectedValue);
            }
            return !(SelectedValue == null);
        }
        /// <summary>
        /// Requiredness is judged by SelectedIndex rather than SelectedValue; passing an empty
        /// message clears the error shown by the inner combo box.
        /// </summary>
        private bool ValidateRequiredField()
        {
            bool retval = true;
            if (SelectedIndex == -1)
            {
                SetError("Value is required.");
                retval = false;
            }
            else
            {
                SetError("");
            }
            return retval;
        }

        

        /// <summary>
        /// Non-required fields always pass and leave any shown error untouched.
        /// </summary>
        public bool Validate()
        {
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

        #region Methods

        /// <summary>
        /// Opens the generic form in add mode, with no id, for the associated property's type or
        /// else the associated type.
        /// </summary>
        private void _AddItemButton_Click(object sender, EventArgs e)
        {
            if (AddItemEvent == null)
            {
                OpenGenericEntityComponent((_AssociatedProperty == null) ? _AssociatedType : _AssociatedProperty.PropertyType, null, true, sender, e);
            }
            else
            {
                AddItemEvent(sender, e);
            }
        }

        /// <summary>
        /// Passes the current SelectedValue as the id to load, with addMode false; with nothing
        /// selected, that id is null.
        /// </summary>
        private void _EditItemButton_Click(object sender, EventArgs e)
        {
            if (EditItemEvent == null)
            {
                OpenGenericEntityComponent((_AssociatedProperty == null) ? _AssociatedType : _AssociatedProperty.PropertyType, _NcComboBox.SelectedValue, false, sender, e);
            }
            else
            {
                EditItemEvent(sender, e);
            }
        }

        #endregion

        /**
		 * In the update mode, the idEntity parameter indicates the id of the entity to load.
         * Otherwise, idEntity should be null.
		 */

        #region Open GenericEntity Form

        public void OpenGenericEntityComponent(Type entityType, object idEntity, Boolean addMode, object sender, EventArgs e)
        {
            // Runs the form opening through ExceptionEventHandler.Run, handing it the click's
            // sender and arguments.
            ExceptionEventHandler.Run(delegate
            {

                this.OnOpenGenericEditForm(entityType, idEntity, addMode);

            }, sender, e);
        }

        /// <summary>
        /// Subscribes to the form's refresh event before showing it, so a refresh raised while a
        /// modal dialog is open still reaches this control; the splash screen is stopped before the
        /// form appears.
        /// </summary>
        private void OnOpenGenericEditForm(Type entityType, object idEntity, Boolean addMode)
        {
            var editEntityForm = (IEntityManageableWindowsComponent)ANcFactory.Instance().CreateGenericEntityForm(entityType, idEntity, addMode, false);

            this.SubcribeToChildFormEvents(editEntityForm);

            NcSplashScreen.Stop();

            // Whether the form stays on top and whether it blocks as a modal dialog both come from
            // the logged-in user's settings.
            editEntityForm.TopMost = NcApplication.LoggedUserSettings.TopMostGenericEntityForms;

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
        /// Casts to the windows component interface, so the form passed in must implement
        /// IEntityManageableWindowsComponent.
        /// </summary>
        public void SubcribeToChildFormEvents(IEntityManageableComponent editEntityForm)
        {
            ((IEntityManageableWindowsComponent)editEntityForm).RaiseRefreshData += new System.EventHandler(this.OnGenericEntityFormRaiseRefreshData);
        }

        /// <summary>
        /// The current SelectedValue is saved first because assigning DataSource rebinds the list;
        /// the list is reloaded through Remote for the associated type, and the old selection is
        /// restored only when one existed. The new list is bound directly, not through
        /// SetSortedDataSource.
        /// </summary>
        private void OnGenericEntityFormRaiseRefreshData(object sender, EventArgs e)
        {
            var entityId = _NcComboBox.SelectedValue;
            var list = Remote.GetInstance().LoadEntityList((_AssociatedProperty == null) ? _AssociatedType : _AssociatedProperty.PropertyType);

            _NcComboBox.DataSource = list;
            if (entityId != null)
            {
                _NcComboBox.SelectedValue = entityId;
            }
        }
        #endregion
        
        /// <summary>
        /// The associated property's type is checked first; with neither a property nor a type set,
        /// the control is not an enum wrapper.
        /// </summary>
        public bool IsEnumWrapperComponent()
        {
            if (this._AssociatedProperty != null)
            {
                return this._AssociatedProperty.PropertyType.IsEnum;
            }
            if (this._AssociatedType == null)
            {
                return false;
            }
            return this._AssociatedType.IsEnum;
        }

        /// <summary>
        /// Overrides only the getter, returning the inner combo box's text rather than the user
        /// control's own.
        /// </summary>
        public override string Text
        {
            get
            {
                return _NcComboBox.Text;
            }
        }
        /// <summary>
        /// Write-only; setting it redirects the buttons, the refresh and the enum check to the new
        /// property's type, while _AssociatedType keeps its constructor value.
        /// </summary>
        public PropertyInfo AssociatedProperty
        {
            set
            {
                this._AssociatedProperty = value;
            }
        }

        /// <summary>
        /// Returns true if the incoming isModified flag is already true or this control differs
        /// from the entity, so callers can fold the result across many controls. Enum wrappers
        /// compare the selected value with the entity's property. For an entity with a null Id, the
        /// default-based IsModified is used. Otherwise the selected item is looked up in DataSource
        /// by its id and compared with the entity's property value through ObjectUtils.IsDifferent.
        /// </summary>
        public bool IsDataModified(Type clazz, IGenericBaseEntity entity, bool isModified)
        {
            if (IsEnumWrapperComponent())
            {
                // Derives the property name from the control name by stripping a leading
                // underscore and a trailing Control, e.g. "_StatusControl" (14 characters) gives
                // Substring(1, 14 - 7 - 1) = "Status"; any other name is used as it stands.
                string propertyName = (this.Name.StartsWith("_") && this.Name.EndsWith("Control")) ? (this.Name.Substring(1, this.Name.Length - "Control".Length - 1)) : this.Name;

                int selectedIndex = this.SelectedIndex;
                object selectedItem = null;
                if (selectedIndex != -1)
                {
                    selectedItem = this.SelectedValue;
                }

                // Requires clazz to declare a public property with the derived name.
                PropertyInfo propInfo = clazz.GetProperty(propertyName);
                object entityValue = propInfo.GetValue(entity, null);

                isModified |= ObjectUtils.IsDifferent(selectedItem, entityValue);
            }
            else
            {
                if (entity.Id == null)
                {
                    isModified |= this.IsModified();
                }
                else
                {
                    string propertyName = (this.Name.StartsWith("_") && this.Name.EndsWith("Control")) ? (this.Name.Substring(1, this.Name.Length - "Control".Length - 1)) : this.Name;

                    IGenericBaseEntity selectedItem = null;
                    int selectedIndex = this.SelectedIndex;
                    if (selectedIndex != -1)
                    {
                        var selectedValue = this.SelectedValue;
                        // The combo box holds ids as values, so the entity object is recovered
                        // from the bound list to compare like with like against the entity's
                        // property.
                        selectedItem = (IGenericBaseEntity)EntityUtils.GetInstance().FindEntityById((IList) this.DataSource, selectedValue);
                    }

                    PropertyInfo propInfo = clazz.GetProperty(propertyName);
                    object entityValue = propInfo.GetValue(entity, null);

                    isModified |= ObjectUtils.IsDifferent(selectedItem, entityValue);
                }
            }            
            return isModified;
        }

        #region Value setters

        public void SetValue(IGenericBaseEntity entity, string propertyName)
        {
            object value = EntityUtils.GetInstance().GetEntityValueByReflection(entity, propertyName);
            SetValue(value);
        }

        /// <summary>
        /// A null value clears the selection with SelectedIndex -1 instead of assigning a null
        /// SelectedValue.
        /// </summary>
        private void SetValue(object value)
        {
            if (value == null)
            {
                SelectedIndex = -1;
            }
            else
            {
                SelectedValue = value;
            }
        }

        /// <summary>
        /// Uses the same underscore and Control stripping as IsDataModified to choose which entity
        /// property to read.
        /// </summary>
        public void SetValue(IGenericBaseEntity entity)
        {
            string propertyName = (this.Name.StartsWith("_") && this.Name.EndsWith("Control")) ? (this.Name.Substring(1, this.Name.Length - "Control".Length - 1)) : this.Name;

            object value = EntityUtils.GetInstance().GetEntityValueByReflection(entity, propertyName);
            SetValue(value);
        }

        /// <summary>
        /// Selects by the related entity's Id, matching the Id ValueMember that LoadData sets by
        /// default.
        /// </summary>
        public void SetValueId(IGenericBaseEntity manyToOneEntity)
        {
            if (manyToOneEntity == null)
            {
                SelectedIndex = -1;
            }
            else
            {
                SelectedValue = manyToOneEntity.Id;
            }
        }

        #endregion

        /// <summary>
        /// Sets the bindings to Name and Id only when no DisplayMember was set, and in that case
        /// overwrites any existing ValueMember too. A value that is not an IGenericBaseEntity
        /// becomes null through the as cast and clears the selection.
        /// </summary>
        public void LoadData(object value, IList list)
        {
            if (string.IsNullOrEmpty(this.DisplayMember))
            {
                this.DisplayMember = "Name";
                this.ValueMember = "Id";                
            }
            this.SetSortedDataSource(list);
            SetValueId(value as IGenericBaseEntity);
        }

        #region Data extractors

        /// <summary>
        /// Puts one entry into the map, keyed by the control's Name as it stands, without the
        /// stripping used by SetValue and IsDataModified. Enum wrappers store the selected enum
        /// value, other controls store the selected entity found in DataSource, and no selection
        /// stores null.
        /// </summary>
        public void ExtractData(DictionaryMap<String, Object> map)
        {
            if (IsEnumWrapperComponent())
            {
                String propertyName = this.Name;
                int selectedIndex = this.SelectedIndex;
                object selectedEnumValue = null;
                if (selectedIndex != -1)
                {
                    selectedEnumValue = this.SelectedValue;
                }
                map.Put(propertyName, selectedEnumValue);
                return;
            }

            String propName = this.Name;

            IGenericBaseEntity manyToOneEntity = null;
            int selectedIdx = this.SelectedIndex;
            if (selectedIdx != -1)
            {
                var selectedValue = this.SelectedValue;
                manyToOneEntity = (IGenericBaseEntity)EntityUtils.GetInstance().FindEntityById((IList) this.DataSource, selectedValue);
            }

            map.Put(propName, manyToOneEntity);
        }

        #endregion
        #region IWidget Members

        /// <summary>
        /// Explicit IValidatable member that returns the control's Name.
        /// </summary>
        String IValidatable.Name
        {
            get { return this.Name; }
        }

        #endregion
    }
}
