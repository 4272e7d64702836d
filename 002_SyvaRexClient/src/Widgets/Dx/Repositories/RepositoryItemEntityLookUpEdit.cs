/*
 * Holds the settings behind the entity lookup editor: the entity type or property it serves, the
 * grid row it edits, a default value, a required flag and the add and edit events.
 * CreateDefaultButton replaces the buttons with a drop-down plus Add and Edit glyph buttons,
 * tagged so that EntityLookUpEdit can route clicks. Data comes in through LoadData, which sorts
 * the list into DataSource and stores an entity's Id as the row value. Data goes out through
 * ExtractData and IsDataModified, which resolve that id back to an entity in DataSource, or pass
 * the raw value through when the associated type is an enum. Assign copies these settings, event
 * subscribers included, when one item is copied into another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using SyvaRex.Client.Widgets.Dx.Repositories;
using SyvaRex.Server.Common.Core.Exceptions;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Common.Core.Utils;
using SyvaRex.Server.Data.Core.Utils;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraVerticalGrid;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Client.Common.Presentation.Events;
using SyvaRex.Server.Common.Core.Localization;
using System.Drawing;
using DevExpress.Utils;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Widgets.Dx.Repositories {
	public class RepositoryItemEntityLookUpEdit : RepositoryItemLookUpEdit {
		#region Fields

		/// <summary>Editor name.</summary>
		public const string EntityLookUpEditName = "EntityLookUpEdit";

		/// <summary>
		/// Read by EntityLookUpEdit.OnValidating to reject a null edit value.
		/// </summary>
		private bool _IsRequired;

		#endregion

		#region add & edit model entity

		/// <summary>Storage selected entity's id.
		/// </summary>
		private object _SelectedEntityId = default(object);

		/// <summary>from DataAccessModelObject model
		/// </summary>
		private Type _ManyToOneDtoType = default(Type);

		/// <summary>from DbModel model
		/// </summary>
		private Type _ManyToOneEntityType = default(Type);

		/// <summary>
		/// When set, its PropertyType takes precedence over _AssociatedType, both for choosing the
		/// entity type to open or load and for the enum check.
		/// </summary>
		private PropertyInfo _AssociatedProperty = default(PropertyInfo);

		private object _DefaultSelectedValue = default(object);
		public string _ManyToOnePropertyName;
		private Type _AssociatedType;

		EditorButton _AddItemButton;
		EditorButton _EditItemButton;

		/// <summary>
		/// The grid row this item edits. It is set by SetValueId and by Assign, and
		/// EntityLookUpEdit reads it to reach the row's value and editor.
		/// </summary>
		EditorRow _EditorRow;

		#region propagate EventHandlers

		public event EventHandler AddItemEvent;

		public event EventHandler EditItemEvent;

		#endregion

		#endregion

		#region Init


		static RepositoryItemEntityLookUpEdit() {
			Register();
		}

		public RepositoryItemEntityLookUpEdit() {
			RegisterEventHandlers();
			
			Init();
		}

		private void Init() {
			// Text the lookup shows when its edit value is null.
			NullText = "[NULL]";
		}
		#endregion

		#region Register Event Handlers

		private void RegisterEventHandlers() {
		}

		#region OnClickButton Events
		/// <summary>
		/// EntityLookUpEdit raises this only when a subscriber exists; without one, the click opens
		/// the generic entity form instead.
		/// </summary>
		public virtual void OnAddItemEvent(EventArgs e) {
			if (AddItemEvent != null) {
				AddItemEvent(this, e);
			}
		}

		public virtual void OnEditItemEvent(EventArgs e) {
			if (EditItemEvent != null) {
				EditItemEvent(this, e);
			}
		}
		#endregion

		#endregion

		#region Properties
		public override string EditorTypeName {
			get { return EntityLookUpEditName; }
		}

		public EditorRow EditorRow {
			get { return _EditorRow; }
			set { _EditorRow = value; }
		}


		/// <summary>Storage selected entity's id.
		/// </summary>
		public object SelectedEntityId {
			get { return _SelectedEntityId; }
			set { _SelectedEntityId = value; }
		}

		/// <summary>from DataAccessModelObject model
		/// </summary>
		public Type ManyToOneDTOType {
			get { return _ManyToOneDtoType; }
			set { _ManyToOneDtoType = value; }
		}

		/// <summary>from DbModel model
		/// </summary>
		public Type ManyToOneEntityType {
			get { return _ManyToOneEntityType; }
			set { _ManyToOneEntityType = value; }
		}

		public PropertyInfo AssociatedProperty {
			get { return _AssociatedProperty; }
			set { _AssociatedProperty = value; }
		}

		public object DefaultSelectedValue {
			get { return _DefaultSelectedValue; }
			set { _DefaultSelectedValue = value; }
		}

		public string ManyToOnePropertyName {
			get { return _ManyToOnePropertyName; }
			set { _ManyToOnePropertyName = value; }
		}

		public Type AssociatedType {
			get { return _AssociatedType; }
			set { _AssociatedType = value; }
		}

		public bool IsRequired {
			get { return _IsRequired; }
			set { _IsRequired = value; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Clears the buttons the base created and rebuilds them in a fixed order: drop-down, then
		/// Add, then Edit. The Tag strings "Add" and "Edit" must match the checks in
		/// EntityLookUpEdit.OnClickButton; any other tag gets only the base click handling.
		/// </summary>
		public override void CreateDefaultButton() {
			// Invoke the inherited method
			base.CreateDefaultButton();

			SuperToolTip addItemSuperToolTip = new SuperToolTip();
			ToolTipTitleItem toolTipAddItemTitleItem = new ToolTipTitleItem();
			toolTipAddItemTitleItem.Text = LocalizationManager.GetLocalizedText("AddItem");
			addItemSuperToolTip.Items.Add(toolTipAddItemTitleItem);

			SuperToolTip editItemSuperToolTip = new SuperToolTip();
			ToolTipTitleItem toolTipEditTitleItem = new ToolTipTitleItem();
			toolTipEditTitleItem.Text = LocalizationManager.GetLocalizedText("EditItem");
			editItemSuperToolTip.Items.Add(toolTipEditTitleItem);

			Buttons.Clear();
			Buttons.Add(new EditorButton(ButtonPredefines.DropDown));

			_AddItemButton = new EditorButton(ButtonPredefines.Glyph,
				SyvaRex.Client.Properties.Resources.grey_add_16);
			_AddItemButton.Tag = "Add";
			Buttons.Add(_AddItemButton);

			_EditItemButton = new EditorButton(ButtonPredefines.Glyph,
				SyvaRex.Client.Properties.Resources.grey_edit_16);
			_EditItemButton.Tag = "Edit";
			Buttons.Add(_EditItemButton);
		}

		/// <summary>
		/// Adds the editor to the default registry under EntityLookUpEditName. The entry pairs
		/// EntityLookUpEdit with this item type, combo-box view info and a button painter, so the
		/// editor can be created by that name.
		/// </summary>
		public static void Register() {
			Image image = null;
			try {
				image = null;
			} catch {
			}
			EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EntityLookUpEditName, typeof(EntityLookUpEdit), typeof(RepositoryItemEntityLookUpEdit), typeof(ComboBoxViewInfo), new ButtonEditPainter(), true, image));
		}

		public override void Assign(RepositoryItem item) {
			// Copying happens inside BeginUpdate/EndUpdate, so change handling runs once after all
			// fields are set. The extra fields are copied only when the source is this same item
			// type, and the event delegates are shared with the source.
			BeginUpdate();
			try {
				base.Assign(item);

				RepositoryItemEntityLookUpEdit source = item as RepositoryItemEntityLookUpEdit;
				if (source != null) {
					_IsRequired = source.IsRequired;
					_DefaultSelectedValue = source._DefaultSelectedValue;

					_AssociatedProperty = source._AssociatedProperty;

					_ManyToOneEntityType = source._ManyToOneEntityType;
					_ManyToOneDtoType = source._ManyToOneDtoType;

					_SelectedEntityId = source._SelectedEntityId;

					_ManyToOnePropertyName = source._ManyToOnePropertyName;
					this._AssociatedType = source._AssociatedType;
					this._EditorRow = source._EditorRow;

					this.AddItemEvent = source.AddItemEvent;
					this.EditItemEvent = source.EditItemEvent;

					IsAddItemEventNull = source.IsAddItemEventNull;
					IsEditItemEventNull = source.IsEditItemEventNull;
				}
			} finally {
				EndUpdate();
			}
		}

		/// <summary>
		/// Both buttons exist only after CreateDefaultButton has run. The getter reports true only
		/// when both buttons are enabled.
		/// </summary>
		public bool EnableEditAndAdd {
			set {
				_AddItemButton.Enabled = value;
				_EditItemButton.Enabled = value;
			}
			get {
				return _AddItemButton.Enabled && _EditItemButton.Enabled;
			}
		}

		public bool IsAddItemEventNull {
			get {
				return AddItemEvent == null;
			}
			set { }
		}

		public bool IsEditItemEventNull {
			get {
				return EditItemEvent == null;
			}
			set { }
		}

		/// <summary>
		/// Stores the entity's Id rather than the entity itself as the row value, and a null entity
		/// clears the row. The editor row is remembered for later use.
		/// </summary>
		public void SetValueId(EditorRow editor, IGenericBaseEntity manyToOneEntity) {
			_EditorRow = editor;
			editor.Properties.Value = manyToOneEntity == null ? (object)null : manyToOneEntity.Id;
		}

		public void SetValue(EditorRow editor, IGenericBaseEntity entity, string propertyName) {
			object value = EntityUtils.GetInstance().GetEntityValueByReflection(entity, propertyName);
			SetValue(editor, value);
		}

		public void SetValue(EditorRow editor, IGenericBaseEntity entity) {
			String nameProperty;
			// Derives the property name from Name. For example, "_CustomerControl" has length 16,
			// and Substring(1, 16 - 7 - 1 = 8) yields "Customer". Any name without both the prefix
			// and the suffix is used as it is.
			if (this.Name.StartsWith("_") && this.Name.EndsWith("Control")) {
				nameProperty = this.Name.Substring(1, this.Name.Length - "Control".Length - 1);
			} else {
				nameProperty = this.Name;
			}
			object value = EntityUtils.GetInstance().GetEntityValueByReflection(entity, nameProperty);
			SetValue(editor, value);
		}

		public void SetValue(EditorRow editor, object value) {
			if (value == null) {
				editor.Properties.Value = null;
			} else {
				editor.Properties.Value = value;
			}
		}

		/// <summary>
		/// Only a non-empty list is bound. It is sorted in place, so the caller's list is
		/// reordered, and this happens only when its first element implements IComparable, using a
		/// case-insensitive comparer through an ArrayList adapter. A null or empty list clears
		/// DataSource, and no column info is added in that case.
		/// </summary>
		public void SetSortedDataSource(IList dataSource) {
			if (dataSource != null && dataSource.Count > 0) {
				object obj = dataSource[0];
				if (obj.GetType().GetInterface("IComparable") != null) {
					ArrayList.Adapter(dataSource).Sort(new CaseInsensitiveComparer());
				}
				DataSource = dataSource;
				AddLookUpColumnInfo();
			} else {
				DataSource = null;
			}
		}

		/// <summary>
		/// Adds a single column bound to DisplayMember only when no columns exist, so columns
		/// defined beforehand are kept.
		/// </summary>
		private void AddLookUpColumnInfo() {
			LookUpColumnInfoCollection collLookUp = Columns;
			if (collLookUp.Count == 0) {
				collLookUp.Add(new LookUpColumnInfo(DisplayMember, "", 0));
			}
		}

		/// <summary>
		/// Looks the stored id up in the current DataSource and returns null when no id is stored.
		/// </summary>
		public object GetSelectedEntity() {
			IGenericBaseEntity element = null;
			if (_SelectedEntityId != null) {
				object primKey = _SelectedEntityId;
				element = EntityUtils.GetInstance().FindEntityById((IList)DataSource, primKey);
			}
			return element;
		}

		public object GetDefaultSelectedValue(EditorRow editorRow) {
			return _DefaultSelectedValue;
		}

		/// <summary>
		/// The row value, the default used by IsModified, and the item's Tag all receive the same
		/// string.
		/// </summary>
		public void SetDefaultSelectedValue(EditorRow editorRow, string value) {
			editorRow.Properties.Value = value;
			this._DefaultSelectedValue = value;
			base.Tag = value;
		}

		/// <summary>
		/// True when the row value differs from the default, and with a null default any non-null
		/// value counts. For example, a default of "5" with a row value of "5" gives false.
		/// </summary>
		public bool IsModified(EditorRow editorRow) {
			if (_DefaultSelectedValue == null) {
				return editorRow.Properties.Value != null;
			}
			return !_DefaultSelectedValue.Equals(editorRow.Properties.Value);
		}

		/// <summary>
		/// The associated property's type is checked first, then AssociatedType; with neither set
		/// the item is not an enum wrapper.
		/// </summary>
		public bool IsEnumWrapperComponent() {
			if (_AssociatedProperty != null) {
				return _AssociatedProperty.PropertyType.IsEnum;
			} else if (_AssociatedType != null) {
				return _AssociatedType.IsEnum;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Folds this row's result into the incoming isModified flag, so once the flag is true it
		/// stays true across rows. For enums, the raw row value is compared with the entity
		/// property named by FieldName. An entity with no Id is compared against the default value
		/// instead. Otherwise the row's id is resolved to an entity in DataSource and compared with
		/// the entity's current property. clazz must expose a public property named by the row's
		/// FieldName.
		/// </summary>
		public bool IsDataModified(EditorRow editorRow, Type clazz, IGenericBaseEntity entity, bool isModified) {
			if (IsEnumWrapperComponent()) {
				String propName = editorRow.Properties.FieldName;
				object value = editorRow.Properties.Value;
				Object valueToCompare = null;
				if (value != null) {
					valueToCompare = value;
				}
				PropertyInfo propInfo = clazz.GetProperty(propName);
				Object entityPropValue = propInfo.GetValue(entity, null);
				isModified = isModified || ObjectUtils.IsDifferent(valueToCompare, entityPropValue);
			} else {
				if (entity.Id == null) {
					isModified = isModified || IsModified(editorRow);
				} else {
					String propName = editorRow.Properties.FieldName;
					IGenericBaseEntity manyToOneEntity = null;
					object value = editorRow.Properties.Value;
					if (value != null) {
						object primKey = value;
						manyToOneEntity = EntityUtils.GetInstance().FindEntityById((IList)DataSource, primKey);
					}

					PropertyInfo propInfo = clazz.GetProperty(propName);
					Object entityPropValue = propInfo.GetValue(entity, null);
					isModified = isModified || ObjectUtils.IsDifferent(manyToOneEntity, entityPropValue);
				}
			}
			return isModified;
		}

		/// <summary>Extracts the specified data from the appropiate controls.<br/>
		/// </summary>
		/// <param name="editorRow"></param>
		/// <param name="map"></param>
		public void ExtractData(EditorRow editorRow, DictionaryMap<string, object> map) {
			// Stores the result under the row's FieldName. For enums it is the raw row value;
			// otherwise it is the entity resolved from DataSource by the stored id, or null when
			// the row has no value.
			if (IsEnumWrapperComponent()) {
				String propName = editorRow.Properties.FieldName;
				object value = editorRow.Properties.Value;
				Object valueToCompare = null;
				if (value != null) {
					valueToCompare = value;
				}
				map.Put(propName, valueToCompare);
			} else {
				String propName = editorRow.Properties.FieldName;
				IGenericBaseEntity manyToOneEntity = null;
				object value = editorRow.Properties.Value;
				if (value != null) {
					object primKey = value;

					manyToOneEntity = EntityUtils.GetInstance().FindEntityById((IList)DataSource, primKey);
				}

				map.Put(propName, manyToOneEntity);
			}
		}

		/// <summary>Loads the specified data into the appropiate controls.<br/>
		/// </summary>
		/// <param name="editorRow"></param>
		/// <param name="value"></param>
		/// <param name="list"></param>
		public void LoadData(EditorRow editorRow, object value, IList list) {
			// When no DisplayMember is set, the lookup defaults to showing Name and keying by Id,
			// which matches SetValueId storing an entity's Id as the row value.
			String displayMemberName = DisplayMember;
			if (string.IsNullOrEmpty(displayMemberName)) {
				DisplayMember = "Name";
				ValueMember = "Id";
			}

			// Binding happens first, then the value is stored by its Id. A value that is not an
			// IGenericBaseEntity clears the row.
			SetSortedDataSource(list);
			//Set the selected value
			SetValueId(editorRow, value as IGenericBaseEntity);
		}

		#endregion
	}
}
