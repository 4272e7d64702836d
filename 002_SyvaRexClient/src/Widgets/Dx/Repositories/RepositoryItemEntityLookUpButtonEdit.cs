/*
 * Holds the settings and state behind the entity lookup editor: which entity and DTO types it
 * picks from, which property supplies the displayed text, whether a value is required, and the
 * selected id. The row's text, the selected id and Tag change together. SetSelectedEntityId loads
 * the entity and writes its display text, Clear resets all three, and the id and default getters
 * clear them when they find the row text empty. Tag holds the entity object once one is chosen;
 * ExtractData copies it into an output map, and IsModified compares it with a default recorded
 * through SetDefaultSelectedValue.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using System.Drawing;
using SyvaRex.Client.Controls.Core.Common.Managers;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Server.Data.Core.Entity;
using System.Reflection;
using SyvaRex.Client.Common;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.Utils;
using SyvaRex.Client.Properties;
using SyvaRex.Client.Controls.Core.Common.Actions;

namespace SyvaRex.Client.Widgets.Dx.Repositories
{
    public class RepositoryItemEntityLookUpButtonEdit : RepositoryItemButtonEdit
    {
        /// <summary>
        /// Runs Register before the class is first used, so the editor name is known to the
        /// registry.
        /// </summary>
        static RepositoryItemEntityLookUpButtonEdit()
        {
            Register();
        }

        public RepositoryItemEntityLookUpButtonEdit() 
        {
            RegisterEventHandlers();
            Init();
        }

        private void Init() 
        {
            // Text shown in the row when the value is null.
            NullText = "[NULL]";
        }

        private void RegisterEventHandlers() 
        {
        }

        /// <summary>
        /// Both editor classes return this constant as EditorTypeName, and Register passes it to
        /// EditorClassInfo, so these names always agree.
        /// </summary>
        public const string EntityLookUpButtonEditName = "EntityLookUpButtonEdit";

        public override string EditorTypeName
        {
            get
            {
                return EntityLookUpButtonEditName;
            }
        }

        private bool _IsRequired = false;
        private object _SelectedEntityId;
        private Type _ManyToOneDtoType;
        private Type _ManyToOneEntityType;
        private PropertyInfo _AssociatedProperty;
        private object _DefaultSelectedValue;
        public string _ManyToOnePropertyName;

        private DevExpress.XtraEditors.Controls.EditorButton _AddItemButton;
        private DevExpress.XtraEditors.Controls.EditorButton _EditItemButton;
        private DevExpress.XtraEditors.Controls.EditorButton _LookUpItemButton;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow _EditorRow;

        public DevExpress.XtraVerticalGrid.Rows.EditorRow EditorRow
        {
            get { return _EditorRow; }
            set { _EditorRow = value; }
        }

        public object SelectedEntityId
        {
            get { return _SelectedEntityId; }
            set { _SelectedEntityId = value; }
        }


        public Type ManyToOneDTOType
        {
            get { return _ManyToOneDtoType; }
            set { _ManyToOneDtoType = value; }
        }

        public Type ManyToOneEntityType
        {
            get { return _ManyToOneEntityType; }
            set { _ManyToOneEntityType = value; }
        }

        public PropertyInfo AssociatedProperty
        {
            get { return _AssociatedProperty; }
            set { _AssociatedProperty = value; }
        }

        public object GetDefaultSelectedValue(EditorRow editorRow)
        {
            string value = (string)editorRow.Properties.Value;
            // An empty row text means the choice was removed, so the id, Tag and row text are
            // reset; the default itself is returned unchanged.
            if (string.IsNullOrEmpty(value))
            {
                Clear(editorRow);
            }
            return _DefaultSelectedValue;
        }

        public void SetDefaultSelectedValue(EditorRow editorRow, string value) 
        {
            // The row value, the default and Tag all get the same string, so IsModified returns
            // false straight after this call.
            editorRow.Properties.Value = value;
            _DefaultSelectedValue = value;
            Tag = value;
        }

        public bool IsModified(EditorRow editorRow)
        {
            // This call may clear Tag first when the row text is empty.
            object orignalValue = GetDefaultSelectedValue(editorRow);
            if (orignalValue != null)
            {
                // Example: default "A" with Tag "A" gives false; default "A" with Tag holding a
                // loaded entity gives true, because a string never equals an entity object.
                return !orignalValue.Equals(Tag);
            }
            // With no default, any non-null Tag counts as a change.
            return Tag != null;
        }

        public string ManyToOnePropertyName
        {
            get { return _ManyToOnePropertyName; }
            set { _ManyToOnePropertyName = value; }
        }

        public bool IsRequired
        {
            get { return _IsRequired; }
            set { _IsRequired = value; }
        }

        public override void CreateDefaultButton()
        {
            // The base buttons are created and then removed, leaving exactly the three added
            // below.
            base.CreateDefaultButton();
            Buttons.Clear();

            _LookUpItemButton = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, Resources.grey_select_16, null);
            // The tags "LookUp", "Add" and "Edit" are the strings that
            // EntityLookUpButtonEdit.OnClickButton compares against; renaming one here breaks that
            // dispatch.
            _LookUpItemButton.Tag = "LookUp";

            SuperToolTip lookUpOption = new SuperToolTip();
            ToolTipTitleItem lookUpOptionItem = new ToolTipTitleItem();
            // Tooltip texts are looked up by localization key when the buttons are created.
            lookUpOptionItem.Text = LocalizationManager.GetLocalizedText("LookupButtonToolTip");
            lookUpOption.Items.Add(lookUpOptionItem);

            SuperToolTip addOption = new SuperToolTip();
            ToolTipTitleItem addOptionItem = new ToolTipTitleItem();
            addOptionItem.Text = LocalizationManager.GetLocalizedText("AddItem");
            addOption.Items.Add(addOptionItem);

            SuperToolTip editOption = new SuperToolTip();
            ToolTipTitleItem editOptionItem = new ToolTipTitleItem();
            editOptionItem.Text = LocalizationManager.GetLocalizedText("EditItem");
            editOption.Items.Add(editOptionItem);

            // Buttons are added in the order look-up, add, edit, which is their order in the
            // editor.
            Buttons.Add(_LookUpItemButton);

            _AddItemButton = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, Resources.grey_add_16, null);
            _AddItemButton.Tag = "Add";
            Buttons.Add(_AddItemButton);

            _EditItemButton = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, Resources.grey_edit_16, null);
            _EditItemButton.Tag = "Edit";
            Buttons.Add(_EditItemButton);

            _LookUpItemButton.SuperTip = lookUpOption;
            _AddItemButton.SuperTip = addOption;
            _EditItemButton.SuperTip = editOption;
        }

        public static void Register()
        {
            Image img = null;
            try
            {
                img = null;
            }
            catch
            {
            }
            // Links the editor name to the editor class, this repository class, and the standard
            // button-edit view info and painter; the image passed is null.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EntityLookUpButtonEditName, typeof(EntityLookUpButtonEdit), typeof(RepositoryItemEntityLookUpButtonEdit), typeof(ButtonEditViewInfo), new ButtonEditPainter(), true, img));
        }

        public override void Assign(RepositoryItem item)
        {
            // The base copies the standard button-edit settings; the fields below are copied only
            // when the source is also an entity lookup item.
            base.Assign(item);
            if (item is RepositoryItemEntityLookUpButtonEdit) 
            {
                _IsRequired = ((RepositoryItemEntityLookUpButtonEdit)item).IsRequired;
                _AssociatedProperty = ((RepositoryItemEntityLookUpButtonEdit)item).AssociatedProperty;
                _ManyToOneEntityType = ((RepositoryItemEntityLookUpButtonEdit)item).ManyToOneEntityType;                
                _ManyToOneDtoType = ((RepositoryItemEntityLookUpButtonEdit)item).ManyToOneDTOType;
                _SelectedEntityId = ((RepositoryItemEntityLookUpButtonEdit)item).SelectedEntityId;
                _EditorRow = ((RepositoryItemEntityLookUpButtonEdit)item).EditorRow;
            }
        }

        public bool EnableEditAndAdd 
        {
            get 
            {
                // The buttons exist only after CreateDefaultButton has run; the getter is true
                // only when both are enabled.
                return _AddItemButton.Enabled && _EditItemButton.Enabled;
            }
            set
            {
                _AddItemButton.Enabled = value;
                _EditItemButton.Enabled = value;
            }
        }

        public void SetValueId(EditorRow editor, IGenericBaseEntity manyToOneEntity)
        {
            // A null entity passes a null id, which clears the row.
            SetSelectedEntityId(editor, manyToOneEntity == null ? null : manyToOneEntity.Id);
        }

        /// <summary>
        /// For a non-null id, loads the entity, shows the property named by ManyToOnePropertyName
        /// as the row text and keeps the entity in Tag. A null id clears the field, the row text
        /// and Tag.
        /// </summary>
        public void SetSelectedEntityId(EditorRow editor, object value)
        {
            _SelectedEntityId = value;           
            if (_SelectedEntityId != null)
            {         
                // Each non-null id costs one Read call on the remote instance with the stored
                // entity type, so ManyToOneEntityType must be set before this runs.
                GenericBaseEntity selectedEntity = (GenericBaseEntity)Remote.GetInstance().Read(_ManyToOneEntityType, _SelectedEntityId);
                // The display property is found by name through reflection on the loaded entity's
                // runtime type.
                PropertyInfo valueNameProperty = selectedEntity.GetType().GetProperty(this.ManyToOnePropertyName);
                object selectedEntityText = valueNameProperty.GetValue(selectedEntity, null);
                
                // Only this path records the row; Clear leaves _EditorRow as it was.
                _EditorRow = editor;
                // A null display value becomes an empty row text.
                editor.Properties.Value = selectedEntityText == null ? "" : selectedEntityText.ToString();
                
                Tag = selectedEntity;
            }
            else
            {
                Clear(editor);
            }
        }

        public object GetSelectedEntityId(EditorRow editor, object value)
        {
            string selectedEntityString = (string)editor.Properties.Value;
            // Empty row text clears the stored id, so the method then returns null; otherwise it
            // returns the id kept from the last SetSelectedEntityId.
            if (string.IsNullOrEmpty(selectedEntityString))
            {
                Clear(editor);
            }
            return _SelectedEntityId;
        }

        public void Clear(EditorRow editor) 
        {
            // The recorded default is left untouched, so IsModified still compares against it.
            _SelectedEntityId = null;
            Tag = null;
            editor.Properties.Value = "";
        }

        public void ExtractData(EditorRow editorRow, DictionaryMap<String, Object> map) 
        {
            // Only a loaded entity is written; a null Tag or the string set by
            // SetDefaultSelectedValue leaves the map unchanged.
            if (Tag is IGenericBaseEntity) 
            {
                IGenericBaseEntity selectedObject = (IGenericBaseEntity)Tag;
                // The key is the row's FieldName, and the value is the entity itself, not its id.
                map.Put(editorRow.Properties.FieldName, selectedObject);
            }
        }
    }
}
