namespace SyvaRex.Client.Controls.Dx.Common.Utils
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraVerticalGrid.Rows;
    using SyvaRex.Client.Common;
    using SyvaRex.Client.Controls.Core.Core.Controls;
    using SyvaRex.Client.Controls.Core.Core.Controls.Lookup;
    using SyvaRex.Client.Controls.Dx.Core.Controls;
    using SyvaRex.Client.Widgets.Core;
    using SyvaRex.Client.Widgets.Dx;
    using SyvaRex.Client.Widgets.Dx.Layout;
    using SyvaRex.Client.Widgets.Dx.Repositories;
    using SyvaRex.Server.Common.Attributes;
    using SyvaRex.Server.Common.Core.Collections;
    using SyvaRex.Server.Common.Core.Localization;
    using SyvaRex.Server.Data.Core.Entity;
    using SyvaRex.Server.Data.Core.Utils;
    using NcExtendedComboBox = SyvaRex.Client.Widgets.Dx.NcExtendedComboBox;
    using NcExpandableMemoEdit = SyvaRex.Client.Widgets.Dx.NcExpandableMemoEdit;
    using NcTextEdit = SyvaRex.Client.Widgets.Dx.NcTextEdit;

    /// <summary>
    /// Builds the fields of an entity form in the DevExpress suite and moves data between the
    /// entity and them: a label and an editor per property on an entity panel (or an editor row
    /// of the vertical grid), the editor chosen by the property's type and attributes and named
    /// after the property. Each editor knows how to load, compare and extract its own value; this
    /// class hands each call to it.
    /// </summary>
    public class DataWidgetUtils : IDataWidgetUtils
    {
        private const int RowMargin = 6;
        private const int LabelColumn = 0;
        private const int FieldColumn = 1;

        private static DataWidgetUtils _Instance;

        protected DataWidgetUtils()
        {
        }

        public static DataWidgetUtils GetInstance()
        {
            return _Instance ?? (_Instance = new DataWidgetUtils());
        }

        #region Entity panel fields

        /// <summary>
        /// A field that is no property of the entity: a label with the localised control name and
        /// a text edit for values of the type.
        /// </summary>
        public void CreateField(IContainer components, GenericEntityPanel panel, ref int sumOfHeights, Type propertyType,
                                string controlName, int row)
        {
            LabelControl label = new LabelControl();
            label.Name = "_" + controlName + "Label";
            label.Text = LocalizationManager.GetLocalizedText(controlName);
            label.TabIndex = row;
            NcTextEdit textEdit = new NcTextEdit(components);
            textEdit.Name = controlName;
            textEdit.TabIndex = row;
            textEdit.ValueType = propertyType;
            textEdit.EmptyInputAllowed = true;
            textEdit.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            AddRow(panel, label, textEdit, row, ref sumOfHeights);
        }

        /// <summary>
        /// The label and the editor of the property: a check box for flags, a combo box for
        /// enumerations and for records of a many-to-one property (a lookup when the property
        /// names a lookup DTO), a date picker for dates, a picture box for images, a memo for long
        /// texts and a text edit for the rest.
        /// </summary>
        public void CreateField(IContainer components, GenericEntityPanel panel, ref int sumOfHeights, PropertyInfo propertyInfo,
                                int row, Type entityType, IDictionary<string, IList> manyToOneDataSourcesMap,
                                EntityAttributesData attributesData)
        {
            WidgetUtils widgetUtils = WidgetUtils.GetInstance();
            Type propertyType = propertyInfo.PropertyType;
            bool isReadOnly = attributesData.IsReadOnly;
            bool isRequired = attributesData.IsRequired;
            int width = attributesData.EditControlWidth.HasValue ? attributesData.EditControlWidth.Value : 0;
            int height = 0;

            Control label = widgetUtils.CreateFilterLabel(entityType, propertyInfo, row, attributesData, 0, 0);
            Control field;
            if (propertyType.Equals(typeof(bool)) || propertyType.Equals(typeof(bool?)))
            {
                NcCheckBox checkBox = widgetUtils.CreateCheckBox(propertyInfo, row, isReadOnly);
                checkBox.Values.Text = string.Empty;
                field = checkBox;
            }
            else if (propertyType.IsEnum)
            {
                NcExtendedComboBox comboBox = widgetUtils.CreateComboBox(null, propertyInfo, row, isReadOnly, true, isRequired, width, height);
                comboBox.LoadData(null, CreateEnumerationsList(propertyType));
                field = comboBox;
            }
            else if (typeof(IGenericBaseEntity).IsAssignableFrom(propertyType))
            {
                string displayMember = (string)AttributeManager.Instance().DefaultAttributeValue(propertyType);
                Type lookupType = attributesData.LookupType ?? AttributeManager.Instance().LookupAttributeValue(entityType, propertyInfo.Name);
                if (lookupType != null)
                {
                    field = widgetUtils.CreateLookup(propertyInfo, row, lookupType, displayMember, isReadOnly, false, isRequired, width, height);
                }
                else
                {
                    NcExtendedComboBox comboBox = widgetUtils.CreateComboBox(displayMember, propertyInfo, row, isReadOnly, false, isRequired,
                                                                             width, height);
                    comboBox.LoadData(null, FindEntityList(manyToOneDataSourcesMap, propertyInfo));
                    field = comboBox;
                }
            }
            else if (propertyType.Equals(typeof(DateTime)) || propertyType.Equals(typeof(DateTime?)))
            {
                field = widgetUtils.CreateDateTimePicker(propertyInfo, row, isReadOnly, isRequired, attributesData.CustomFormat,
                                                         attributesData.Format, width, height);
            }
            else if (propertyType.Equals(typeof(byte[])) || attributesData.UseImageEditable)
            {
                field = widgetUtils.CreatePictureBox(propertyInfo, row, width, height);
            }
            else if (attributesData.UseMemo)
            {
                field = widgetUtils.CreateMemoField(propertyInfo, row, isReadOnly, isRequired, width, height);
            }
            else
            {
                field = widgetUtils.CreateTextEdit(components, propertyInfo, row, isReadOnly, isRequired, attributesData.FieldLength,
                                                   width, height, attributesData.Mask);
            }
            AddRow(panel, label, field, row, ref sumOfHeights);
        }

        private static void AddRow(GenericEntityPanel panel, Control label, Control field, int row, ref int sumOfHeights)
        {
            if (panel.RowCount <= row)
            {
                panel.RowCount = row + 1;
            }
            panel.Controls.Add(label, LabelColumn, row);
            panel.Controls.Add(field, FieldColumn, row);
            if (field.Width < 200 && (field.Anchor & AnchorStyles.Right) == 0)
            {
                field.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            }
            sumOfHeights += Math.Max(label.Height, field.Height) + RowMargin;
        }

        #endregion

        #region Vertical grid rows

        /// <summary>
        /// A row of the vertical grid for a value that is no property of the entity.
        /// </summary>
        public RepositoryItem CreateRepositoryItemField(IContainer components, NcVGridControl panel, ref int sumOfHeights, Type propertyType,
                                                        string controlName, int row)
        {
            NcRepositoryItemTextEdit textEdit = new NcRepositoryItemTextEdit();
            textEdit.Name = controlName;
            AddRow(panel, textEdit, controlName, LocalizationManager.GetLocalizedText(controlName), false, ref sumOfHeights);
            return textEdit;
        }

        /// <summary>
        /// The editor row of the property, its editor chosen as for the entity panel.
        /// </summary>
        public RepositoryItem CreateRepositoryItemField(IContainer components, NcVGridControl panel, ref int sumOfHeights,
                                                        PropertyInfo propertyInfo, int row, Type entityType,
                                                        IDictionary<string, IList> manyToOneDataSourcesMap, EntityAttributesData attributesData)
        {
            WidgetUtils widgetUtils = WidgetUtils.GetInstance();
            Type propertyType = propertyInfo.PropertyType;
            bool isReadOnly = attributesData.IsReadOnly;
            bool isRequired = attributesData.IsRequired;

            RepositoryItem item;
            if (propertyType.Equals(typeof(bool)) || propertyType.Equals(typeof(bool?)))
            {
                item = widgetUtils.CreateRepositoryItemCheckEdit(propertyInfo, row, isReadOnly);
            }
            else if (propertyType.IsEnum)
            {
                NcRepositoryItemLookUpEdit lookUpEdit = widgetUtils.CreateNcRepositoryItemLookUpEdit(null, propertyInfo, row, isReadOnly, true,
                                                                                                     isRequired, 0, 0);
                lookUpEdit.SetSortedDataSource(CreateEnumerationsList(propertyType));
                item = lookUpEdit;
            }
            else if (typeof(IGenericBaseEntity).IsAssignableFrom(propertyType))
            {
                string displayMember = (string)AttributeManager.Instance().DefaultAttributeValue(propertyType);
                Type lookupType = attributesData.LookupType ?? AttributeManager.Instance().LookupAttributeValue(entityType, propertyInfo.Name);
                if (lookupType != null)
                {
                    item = widgetUtils.CreateRepositoryItemEntityLookUpButtonEdit(propertyInfo, row, lookupType, displayMember, isReadOnly,
                                                                                  false, isRequired, 0, 0);
                }
                else
                {
                    RepositoryItemEntityLookUpEdit lookUpEdit = widgetUtils.CreateRepositoryItemAddEntityComboEdit(displayMember, propertyInfo,
                                                                                                                   row, isReadOnly, false,
                                                                                                                   isRequired, 0, 0);
                    lookUpEdit.SetSortedDataSource(FindEntityList(manyToOneDataSourcesMap, propertyInfo));
                    item = lookUpEdit;
                }
            }
            else if (propertyType.Equals(typeof(DateTime)) || propertyType.Equals(typeof(DateTime?)))
            {
                item = widgetUtils.CreateNcRepositoryItemDateEdit(propertyInfo, row, isReadOnly, isRequired, attributesData.CustomFormat,
                                                                  attributesData.Format, 0, 0);
            }
            else if (propertyType.Equals(typeof(byte[])) || attributesData.UseImageEditable)
            {
                item = widgetUtils.CreateNcRepositoryItemPictureEdit(propertyInfo, row, 0, 0);
            }
            else if (attributesData.UseMemo)
            {
                item = widgetUtils.CreateNcRepositoryItemMemoEdit(propertyInfo, row, isReadOnly, isRequired, 0, 0);
            }
            else
            {
                item = widgetUtils.CreateNcRepositoryItemTextEdit(components, propertyInfo, row, isReadOnly, isRequired,
                                                                  attributesData.FieldLength, 0, 0, attributesData.Mask,
                                                                  attributesData.HasApplyFilterWhenTextChangedAttribute);
            }
            string caption = LocalizationManager.GetLocalizedText(entityType.Name + propertyInfo.Name) + (isRequired ? " *" : string.Empty);
            AddRow(panel, item, propertyInfo.Name, caption, isReadOnly, ref sumOfHeights);
            return item;
        }

        private static void AddRow(NcVGridControl panel, RepositoryItem item, string name, string caption, bool isReadOnly,
                                   ref int sumOfHeights)
        {
            EditorRow editorRow = new EditorRow(name);
            editorRow.Name = name;
            editorRow.Properties.Caption = caption;
            editorRow.Properties.RowEdit = item;
            editorRow.Properties.ReadOnly = isReadOnly;
            panel.RepositoryItems.Add(item);
            panel.Rows.Add(editorRow);
            sumOfHeights += editorRow.Height + RowMargin;
        }

        #endregion

        #region Loading

        public void LoadData(Control control, Object value)
        {
            if (control is NcTextEdit)
            {
                ((NcTextEdit)control).LoadData(value);
            }
            else if (control is NcDateTimePicker)
            {
                ((NcDateTimePicker)control).LoadData(value);
            }
            else if (control is NcCheckBox)
            {
                ((NcCheckBox)control).Checked = value != null && (bool)value;
            }
            else if (control is NcExpandableMemoEdit)
            {
                ((NcExpandableMemoEdit)control).Value = value;
            }
            else if (control is LookupComboBox)
            {
                ((LookupComboBox)control).SetValueId((IGenericBaseEntity)value);
            }
            else if (control is NcExtendedComboBox)
            {
                ((NcExtendedComboBox)control).SetValueId(value as IGenericBaseEntity);
            }
            else if (control is ImageLoadBox)
            {
                ((ImageLoadBox)control).PictureBox.Image = ToImage(value as byte[]);
            }
        }

        public void LoadData(Control control, object value, IList list)
        {
            NcExtendedComboBox comboBox = control as NcExtendedComboBox;
            if (comboBox != null)
            {
                if (comboBox.IsEnumWrapperComponent())
                {
                    comboBox.SetSortedDataSource(list);
                    comboBox.DefaultSelectedValue = value;
                    if (value == null)
                    {
                        comboBox.SelectedIndex = -1;
                    }
                    else
                    {
                        comboBox.SelectedValue = value;
                    }
                }
                else
                {
                    comboBox.LoadData(value, list);
                }
                return;
            }
            LoadData(control, value);
        }

        /// <summary>
        /// Shows the entity's value of the property in the editor of that name; a new entity
        /// (null) clears it.
        /// </summary>
        public void LoadData(GenericEntityPanel panel, PropertyInfo propertyInfo, IGenericBaseEntity entity,
                             IDictionary<string, IList> manyToOneDataSourcesMap, EntityAttributesData attributesData)
        {
            Control[] controls = panel.Controls.Find(propertyInfo.Name, false);
            if (controls.Length == 0)
            {
                return;
            }
            object value = entity == null ? null : propertyInfo.GetValue(entity, null);
            IList list = null;
            if (propertyInfo.PropertyType.IsEnum)
            {
                list = CreateEnumerationsList(propertyInfo.PropertyType);
            }
            else if (typeof(IGenericBaseEntity).IsAssignableFrom(propertyInfo.PropertyType))
            {
                list = FindEntityList(manyToOneDataSourcesMap, propertyInfo);
            }
            if (list != null)
            {
                LoadData(controls[0], value, list);
            }
            else
            {
                LoadData(controls[0], value);
            }
        }

        public void LoadData(NcVGridControl panel, PropertyInfo propertyInfo, IGenericBaseEntity entity,
                             IDictionary<string, IList> manyToOneDataSourcesMap, EntityAttributesData attributesData)
        {
            EditorRow editorRow = panel.GetRowByFieldName(propertyInfo.Name) as EditorRow;
            if (editorRow == null)
            {
                return;
            }
            object value = entity == null ? null : propertyInfo.GetValue(entity, null);
            RepositoryItem item = editorRow.Properties.RowEdit;
            if (item is RepositoryItemEntityLookUpEdit)
            {
                ((RepositoryItemEntityLookUpEdit)item).LoadData(editorRow, value, FindEntityList(manyToOneDataSourcesMap, propertyInfo));
            }
            else if (item is RepositoryItemEntityLookUpButtonEdit)
            {
                ((RepositoryItemEntityLookUpButtonEdit)item).SetValueId(editorRow, value as IGenericBaseEntity);
            }
            else if (item is NcRepositoryItemLookUpEdit && value is IGenericBaseEntity)
            {
                ((NcRepositoryItemLookUpEdit)item).SetValueId(editorRow, (IGenericBaseEntity)value);
            }
            else if (item is NcRepositoryItemLookUpEdit)
            {
                ((NcRepositoryItemLookUpEdit)item).SetValueId(editorRow, value);
            }
            else
            {
                editorRow.Properties.Value = value;
            }
        }

        #endregion

        #region Extracting and comparing

        /// <summary>
        /// The values of all editors of the panel, keyed by editor name.
        /// </summary>
        public DictionaryMap<String, Object> ExtractData(Control.ControlCollection list, IGenericBaseEntity entity)
        {
            DictionaryMap<String, Object> map = new DictionaryMap<String, Object>();
            foreach (Control control in list)
            {
                if (control is NcTextEdit)
                {
                    ((NcTextEdit)control).ExtractData(map);
                }
                else if (control is NcCheckBox)
                {
                    ((NcCheckBox)control).ExtractData(map);
                }
                else if (control is NcDateTimePicker)
                {
                    ((NcDateTimePicker)control).ExtractData(map, entity);
                }
                else if (control is NcExtendedComboBox)
                {
                    ((NcExtendedComboBox)control).ExtractData(map);
                }
                else if (control is LookupComboBox)
                {
                    ((LookupComboBox)control).ExtractData(map);
                }
                else if (control is NcExpandableMemoEdit)
                {
                    ((NcExpandableMemoEdit)control).ExtractData(map);
                }
                else if (control is ImageLoadBox)
                {
                    ((ImageLoadBox)control).ExtractData(map);
                }
            }
            return map;
        }

        /// <summary>
        /// The values of the editor rows (and their child rows) of the vertical grid, keyed by
        /// row name.
        /// </summary>
        public DictionaryMap<String, Object> ExtractData(NcVGridControl grid, VGridRows list, IGenericBaseEntity entity,
                                                         ref DictionaryMap<String, Object> map)
        {
            foreach (BaseRow row in list)
            {
                EditorRow editorRow = row as EditorRow;
                if (editorRow != null && editorRow.Properties.RowEdit != null)
                {
                    RepositoryItem item = editorRow.Properties.RowEdit;
                    if (item is RepositoryItemEntityLookUpEdit)
                    {
                        ((RepositoryItemEntityLookUpEdit)item).ExtractData(editorRow, map);
                    }
                    else if (item is RepositoryItemEntityLookUpButtonEdit)
                    {
                        ((RepositoryItemEntityLookUpButtonEdit)item).ExtractData(editorRow, map);
                    }
                    else if (item is NcRepositoryItemLookUpEdit && typeof(IGenericBaseEntity).IsAssignableFrom(GetPropertyType(entity, row.Name)))
                    {
                        map.Put(row.Name, FindEntityById(((NcRepositoryItemLookUpEdit)item).DataSource as IList, editorRow.Properties.Value));
                    }
                    else
                    {
                        map.Put(row.Name, editorRow.Properties.Value);
                    }
                }
                if (row.HasChildren)
                {
                    ExtractData(grid, row.ChildRows, entity, ref map);
                }
            }
            return map;
        }

        /// <summary>
        /// True when any editor of the panel holds a value other than the entity's.
        /// </summary>
        public Boolean IsModified(IGenericBaseEntity entity, TableLayoutControlCollection list)
        {
            bool isModified = false;
            foreach (Control control in list)
            {
                isModified = IsModified(entity, control, entity.GetType(), isModified);
            }
            return isModified;
        }

        public Boolean IsModified(IGenericBaseEntity entity, Object control, Type clazz, Boolean isModified)
        {
            if (control is NcTextEdit)
            {
                return ((NcTextEdit)control).IsDataModified(clazz, entity, isModified);
            }
            if (control is NcCheckBox)
            {
                return ((NcCheckBox)control).IsDataModified(clazz, entity, isModified);
            }
            if (control is NcDateTimePicker)
            {
                return ((NcDateTimePicker)control).IsDataModified(clazz, entity, isModified);
            }
            if (control is NcExtendedComboBox)
            {
                return ((NcExtendedComboBox)control).IsDataModified(clazz, entity, isModified);
            }
            if (control is LookupComboBox)
            {
                return ((LookupComboBox)control).IsDataModified(clazz, entity, isModified);
            }
            if (control is NcExpandableMemoEdit)
            {
                return ((NcExpandableMemoEdit)control).IsDataModified(clazz, entity, isModified);
            }
            return isModified;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The records offered for a many-to-one property: the server keys them by the property
        /// type's full name followed by the property name, or by the property name alone.
        /// </summary>
        private static IList FindEntityList(IDictionary<string, IList> manyToOneDataSourcesMap, PropertyInfo propertyInfo)
        {
            if (manyToOneDataSourcesMap == null)
            {
                return null;
            }
            IList list;
            if (manyToOneDataSourcesMap.TryGetValue(propertyInfo.PropertyType.FullName + propertyInfo.Name, out list) ||
                manyToOneDataSourcesMap.TryGetValue(propertyInfo.Name, out list))
            {
                return list;
            }
            return null;
        }

        private static IList CreateEnumerationsList(Type enumType)
        {
            return Remote.GetInstance().CreateEnumerationsList(enumType, LocalizationManager.CommonLocalizationResourceManager,
                                                               LocalizationManager.LocalizationResourceManager);
        }

        private static Type GetPropertyType(IGenericBaseEntity entity, string propertyName)
        {
            PropertyInfo propertyInfo = entity == null ? null : entity.GetType().GetProperty(propertyName);
            return propertyInfo == null ? typeof(object) : propertyInfo.PropertyType;
        }

        private static object FindEntityById(IList entities, object id)
        {
            if (entities == null || id == null)
            {
                return null;
            }
            foreach (object item in entities)
            {
                IGenericBaseEntity entity = item as IGenericBaseEntity;
                if (entity != null && id.Equals(entity.Id))
                {
                    return entity;
                }
            }
            return null;
        }

        private static System.Drawing.Image ToImage(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }
            return System.Drawing.Image.FromStream(new System.IO.MemoryStream(bytes));
        }

        #endregion
    }
}
