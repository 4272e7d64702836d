/*
 * Builds the columns of a DevExpress GridView from a data type's properties. The constructors
 * store the view, the grid control and a SortedDictionary of per-property attribute data, computed
 * by CollectionUtils.SortProperties unless the caller supplies one. DesignColumns clears the view
 * and walks that dictionary in key order. For each property it resolves a date format and an MRU
 * flag, then hands everything to SetupColumn, which sets format, caption, width and editor.
 * Afterwards it registers the shared hyperlink editor and, when requested, appends MoveUp and
 * MoveDown button columns. Subclasses extend it through AddCustomColumns and the virtual hyperlink
 * handlers.
 */
namespace SyvaRex.Client.Controls.Dx.Core.Controls
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;

	using DevExpress.Data;
	using DevExpress.Utils;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Mask;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Views.Grid;
	using log4net;

	using SyvaRex.Server.Common.Attributes;
	using SyvaRex.Server.Common.Attributes.Controls;
	using SyvaRex.Server.Common.Core.Collections;
	using SyvaRex.Server.Common.Core.Enums;
	using SyvaRex.Server.Common.Core.Localization;

	public partial class GridColumnsBuilder
	{
	
        /// <summary>
        /// The entity type whose properties become columns; its Name also prefixes each column's
        /// localization key.
        /// </summary>
        protected readonly Type _DataType;

        protected readonly GridView _GridView;
		protected readonly GridControl _GridControl;
		/// <summary>
		/// Set only by the constructors that take createSortOrderButtons; otherwise false, so no
		/// move buttons are added.
		/// </summary>
		protected readonly bool _CreateSortOrderButtons;
        /// <summary>
        /// Key order decides column order, because a SortedDictionary enumerates keys in ascending
        /// order and each property is appended in turn.
        /// </summary>
        protected readonly SortedDictionary<int, EntityAttributesData> _SortedDictionary;

        /// <summary>
        /// The chained constructor computes sorted properties first; this body then replaces them
        /// with the caller's dictionary.
        /// </summary>
        public GridColumnsBuilder(Type dataType, GridView gridView, GridControl gridControl, SortedDictionary<int, EntityAttributesData> sortedDictionary)
            : this(dataType, gridView, gridControl)
        {
            _SortedDictionary = sortedDictionary;
        }

        #region C_Tor

        /// <summary>
        /// Many-to-one data sources keyed by name, filled through AddM1DataSources.
        /// </summary>
        protected readonly IDictionary<string, IList> _ManyToOneDataSourcesMap = new Dictionary<string, IList>();

		/// <summary>
		/// Leaves sort buttons off and the many-to-one map empty.
		/// </summary>
		public GridColumnsBuilder(Type dataType, GridView gridView, GridControl gridControl) 
		{
			_DataType = dataType;
			_GridView = gridView;
			_GridControl = gridControl;

            _SortedDictionary = Server.Common.Core.Collections.CollectionUtils.SortProperties(_DataType);
		}

		public GridColumnsBuilder(Type dataType, GridView gridView, GridControl gridControl, bool createSortOrderButtons)
			: this(dataType, gridView, gridControl, createSortOrderButtons, new Dictionary<string, IList>())
		{
		}

		/// <summary>
		/// Repeats the basic assignments instead of chaining, so the sort-button flag can be set
		/// before the map is filled.
		/// </summary>
		public GridColumnsBuilder(Type dataType, GridView gridView, GridControl gridControl, bool createSortOrderButtons, IEnumerable<KeyValuePair<string, IList>> manyToOneDataSourcesMap)
		{
			_DataType = dataType;
			_GridView = gridView;
			_GridControl = gridControl;
			_CreateSortOrderButtons = createSortOrderButtons;

            _SortedDictionary = Server.Common.Core.Collections.CollectionUtils.SortProperties(_DataType);
			AddM1DataSources(manyToOneDataSourcesMap);
		}

		/// <summary>
		/// Adds each pair in order; a key already present makes Dictionary throw ArgumentException,
		/// and pairs added earlier in the same call stay.
		/// </summary>
		public void AddM1DataSources(IEnumerable<KeyValuePair<string, IList>> manyToOneDataSourcesMap)
		{
			foreach (var pair in manyToOneDataSourcesMap)
			{
				_ManyToOneDataSourcesMap.Add(pair);
			}
		}

		#endregion

        #region Public Methods

        public void DesignColumns()
		{
			// BeginUpdate batches all column changes until EndUpdate at the end, so the view
			// redraws once.
			_GridView.BeginUpdate();
			// Because the view is cleared, SetupColumn's lookup by name normally misses and adds a
			// fresh column.
			_GridView.Columns.Clear();

            foreach (var pair in _SortedDictionary)
			{
				var attributes = pair.Value;
				var propertyInfo = attributes.PropertyInfo;

				var isVisible = attributes.IsVisible;
				var isEditable = attributes.IsEditable;
				var propertyName = propertyInfo.Name;
				var mask = attributes.Mask;
				var customFormat = attributes.CustomFormat;
				var isNonSortable = attributes.IsNonSortable;
				var useMemo = attributes.UseMemo;
			    var useHyperlink = attributes.UseHyperlink;
                var width = attributes.EditControlWidth;
				var isFixedWidth = attributes.IsFixedWidth;

				var type = propertyInfo.PropertyType;
				// Only when the property carries no CustomFormat is the format attribute mapped to
				// a standard .NET string; for example, DateLong gives "D". Both None and
				// GeneralDateShortTime give "g". Values not listed leave customFormat null.
				if (type.Equals(typeof(DateTime)) || type.Equals(typeof(DateTime?)))
				{
					var dateTimeFormat = AttributeManager.Instance().FormatAttributeValue(_DataType, propertyName);

					if (customFormat == null)
					{
						switch (dateTimeFormat)
						{
							case CoreEnums.FormatType.GeneralDateShortTime:
								customFormat = "g";
								break;
							case CoreEnums.FormatType.DateLong:
								customFormat = "D";
								break;
							case CoreEnums.FormatType.DateShort:
								customFormat = "d";
								break;
							case CoreEnums.FormatType.Time:
								customFormat = "t";
								break;
							case CoreEnums.FormatType.Numeric:
								customFormat = "N";
								break;
							case CoreEnums.FormatType.None:
								customFormat = "g";
								break;
						}
					}
				}

				// The MRU editor is considered only for string properties that carry
				// UseMruEditAttribute.
				var useMruEditAttribute = false;
				if (type.Equals(typeof(string)))
				{
					var attribute = Attribute.GetCustomAttribute(propertyInfo, typeof (UseMruEditAttribute));
					var useMru = (UseMruEditAttribute) attribute;
					useMruEditAttribute = (useMru != null);
				}

			    SetupColumn(propertyInfo, propertyName, attributes, isVisible, isEditable, 
                    mask, customFormat, isNonSortable, width, isFixedWidth, useMemo, useHyperlink, useMruEditAttribute);
			}

            // Registered on every call, whether or not any column uses the hyperlink editor.
            _GridControl.RepositoryItems.Add(_HyperLinkEdit);

            // Move buttons come after all property columns, MoveUp first, then MoveDown.
            if (_CreateSortOrderButtons)
			{
				CreateMoveUpButton();

				// Mirrors CreateMoveUpButton, using the down image, the down handler and image
				// index 4.
				var moveDownButton = new RepositoryItemButtonEdit();
				moveDownButton.TextEditStyle = TextEditStyles.DisableTextEditor;
				moveDownButton.ButtonClick += OnMoveDownButtonClick;
				moveDownButton.Buttons[0].Kind = ButtonPredefines.Glyph;
				moveDownButton.Buttons[0].Image = Client.Properties.Resources.white_move_down_24;
				_GridControl.RepositoryItems.Add(moveDownButton);

				_GridView.Columns.AddField("MoveDown").ColumnEdit = moveDownButton;
				_GridView.Columns["MoveDown"].Visible = true;
				var column = _GridView.Columns["MoveDown"];
				column.Caption = "";
				column.ImageIndex = 4;
				// Fixed at 37 pixels with resizing, sorting, filtering and the caption turned off,
				// so the column shows only the glyph button.
				column.Width = 37;
				column.OptionsColumn.FixedWidth = true;
				column.OptionsColumn.AllowSize = false;
				column.OptionsColumn.AllowSort = DefaultBoolean.False;
				column.OptionsFilter.AllowFilter = false;
				column.ColumnEdit = moveDownButton;
				column.OptionsColumn.ShowCaption = false;
				column.ToolTip = "Move Down";
			}

			_GridView.EndUpdate();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Adds the MoveUp button column: a glyph-only button editor with no text entry, wired to
		/// OnMoveUpButtonClick, in a fixed 37-pixel column with image index 3.
		/// </summary>
		private void CreateMoveUpButton()
		{
			var moveUpButton = new RepositoryItemButtonEdit();
			moveUpButton.TextEditStyle = TextEditStyles.DisableTextEditor;
			moveUpButton.ButtonClick += OnMoveUpButtonClick;
			moveUpButton.Buttons[0].Kind = ButtonPredefines.Glyph;
			moveUpButton.Buttons[0].Image = Client.Properties.Resources.white_move_up_24;
			_GridControl.RepositoryItems.Add(moveUpButton);

			_GridView.Columns.AddField("MoveUp").ColumnEdit = moveUpButton;
			_GridView.Columns["MoveUp"].Visible = true;
			var column = _GridView.Columns["MoveUp"];
			column.Caption = "";
			column.ImageIndex = 3;
			column.Width = 37;
			column.OptionsColumn.FixedWidth = true;
			column.OptionsColumn.AllowSize = false;
			column.OptionsColumn.AllowSort = DefaultBoolean.False;
			column.OptionsFilter.AllowFilter = false;
			column.ColumnEdit = moveUpButton;
			column.OptionsColumn.ShowCaption = false;
			column.ToolTip = "Move Up";
		}

		/// <summary>
		/// Configures one column, reusing an existing column with the property's name or adding
		/// one.
		/// </summary>
		private void SetupColumn(PropertyInfo propertyInfo, string propertyName, EntityAttributesData attributes, 
            bool isVisible, bool isEditable, string mask, string customFormat, bool isNonSortable, int? width, 
			bool isFixedWidth, bool useMemo, bool useHyperlink, bool useMruEditAttribute)
		{
			var view = _GridView;
			GridColumn tableColumn = view.Columns[propertyName];
			if (tableColumn == null)
			{
				view.Columns.AddField(propertyName);
				tableColumn = view.Columns[propertyName];
			}

			var type = propertyInfo.PropertyType;

			// DateTime columns take the resolved format string. Double and int columns become
			// Numeric, or Custom with the given string; a double with "0.00" shows two decimals.
			// Other types get no display format here.
			if (type.Equals(typeof(DateTime)) || type.Equals(typeof(DateTime?)))
			{
				tableColumn.DisplayFormat.FormatType = FormatType.DateTime;
				if (customFormat != null)
				{
					tableColumn.DisplayFormat.FormatString = customFormat;
				}
			}
			else if (type.Equals(typeof(double)) || type.Equals(typeof(double?)) || type.Equals(typeof(int))
					 || type.Equals(typeof(int?)))
			{
				tableColumn.DisplayFormat.FormatType = FormatType.Numeric;
				if (customFormat != null)
				{
					tableColumn.DisplayFormat.FormatType = FormatType.Custom;
					tableColumn.DisplayFormat.FormatString = customFormat;
				}
			}

            // The localization key joins type and property names; type Order with property Total
            // looks up "OrderTotal".
            var columnName = _DataType.Name + propertyInfo.Name;
            var columnCaption = LocalizationManager.GetLocalizedText(columnName);

			// A non-sortable column also has any existing sort order cleared.
			tableColumn.OptionsColumn.AllowSort = isNonSortable ? DefaultBoolean.False : DefaultBoolean.True;
			if (isNonSortable)
			{
				tableColumn.SortOrder = ColumnSortOrder.None;
			}
			tableColumn.Caption = columnCaption;
			tableColumn.Visible = isVisible;
			// A null or zero width keeps the grid's default width.
			if (width.HasValue && width.Value != 0)
			{
				tableColumn.Width = width.Value;
			}
			// A fixed width also disables user resizing.
			tableColumn.OptionsColumn.FixedWidth = isFixedWidth;
			tableColumn.OptionsColumn.AllowSize = !isFixedWidth;
			tableColumn.OptionsColumn.AllowEdit = isEditable;

			// Editor assignments below run in sequence and the last one wins; an int property with
			// a mask ends up with the spin editor.
			if (!string.IsNullOrEmpty(mask))
			{
				var repositoryItemTextEdit = new RepositoryItemTextEdit();
				repositoryItemTextEdit.Mask.EditMask = mask;
				repositoryItemTextEdit.Name = propertyName;
				repositoryItemTextEdit.Mask.MaskType = MaskType.Simple;
				repositoryItemTextEdit.Mask.UseMaskAsDisplayFormat = true;
				tableColumn.ColumnEdit = repositoryItemTextEdit;
			}

			// Int columns get a spin editor. Min and max come only from SpinEditAttribute, and
			// null input is allowed only for int?.
			if (type.Equals(typeof(int)) || type.Equals(typeof(int?)))
			{
				var repositoryItemSpinEdit = new RepositoryItemSpinEdit();
				repositoryItemSpinEdit.Name = propertyName;
				tableColumn.ColumnEdit = repositoryItemSpinEdit;

				var attribute = Attribute.GetCustomAttribute(propertyInfo, typeof(SpinEditAttribute));
				var spinEditAttribute = attribute as SpinEditAttribute;
				if (spinEditAttribute != null)
				{
					repositoryItemSpinEdit.MinValue = spinEditAttribute.MinValue;
					repositoryItemSpinEdit.MaxValue = spinEditAttribute.MaxValue;
					repositoryItemSpinEdit.AllowNullInput = type.Equals(typeof(int?)) ? DefaultBoolean.True : DefaultBoolean.False;
				}

				_GridControl.RepositoryItems.Add(repositoryItemSpinEdit);
			}

			// Memo beats hyperlink, which beats MRU. Each sets RowAutoHeight on the whole view, so
			// one such column makes every row size to its content.
			if (useMemo)
			{
				_GridView.OptionsView.RowAutoHeight = true;
			    RepositoryItemMemoEdit repositoryItemMemoEdit = new RepositoryItemMemoEdit { Name = propertyName, AutoHeight = true };
				_GridControl.RepositoryItems.Add(repositoryItemMemoEdit);
				tableColumn.ColumnEdit = repositoryItemMemoEdit;
			}
            else if (useHyperlink)
            {
                _GridView.OptionsView.RowAutoHeight = true;

                // The one hyperlink editor is shared, so its Name ends up as the last hyperlink
                // property; its Click handler is attached once, however many hyperlink columns.
                _HyperLinkEdit.Name = propertyName;
                tableColumn.ColumnEdit = _HyperLinkEdit;
                // Edit is forced on so the link can be clicked even when the property is marked
                // not editable.
                tableColumn.OptionsColumn.AllowEdit = true;
                _HyperLinkEdit.SingleClick = true;
                _HyperLinkEdit.Click -= OnHyperLinkEditClick;
                _HyperLinkEdit.Click += OnHyperLinkEditClick;
            }
			else if (useMruEditAttribute)
			{
				_GridView.OptionsView.RowAutoHeight = true;
				var repositoryItemMruEdit = new RepositoryItemMRUEdit { Name = propertyName, AutoHeight = true };
				tableColumn.ColumnEdit = repositoryItemMruEdit;
				// As with hyperlinks, MRU columns are editable whatever isEditable says.
				tableColumn.OptionsColumn.AllowEdit = true;
				_GridControl.RepositoryItems.Add(repositoryItemMruEdit);
			}

			// Runs after the built-in editor is chosen, so an override can replace it. The
			// caption, image, tooltip and alignment steps below still apply afterwards.
			AddCustomColumns(tableColumn, propertyInfo, attributes);

			var attributeHideCaption = Attribute.GetCustomAttribute(propertyInfo, typeof(HideCaptionAttribute));
			var hideCaptionAttribute = attributeHideCaption as HideCaptionAttribute;
			if (hideCaptionAttribute != null)
			{
				tableColumn.OptionsColumn.ShowCaption = false;
			}

			var attributeImageIndex = Attribute.GetCustomAttribute(propertyInfo, typeof(GridColumnImageIndexAttribute));
			var imageIndexAttribute = attributeImageIndex as GridColumnImageIndexAttribute;
			if (imageIndexAttribute != null)
			{
				tableColumn.ImageIndex = imageIndexAttribute.ImageIndex;
			}

			// The tooltip copies the localized caption, so it still carries the text when the
			// caption is hidden.
			tableColumn.ToolTip = tableColumn.Caption;

			var attributeImageAlignment = Attribute.GetCustomAttribute(propertyInfo, typeof(GridColumnImageAlignmentAttribute));
			var imageAlignmentAttribute = attributeImageAlignment as GridColumnImageAlignmentAttribute;
			if (imageAlignmentAttribute != null)
			{
				tableColumn.ImageAlignment = imageAlignmentAttribute.StringAlignment;
			}

			var attributeHorzAlign = Attribute.GetCustomAttribute(propertyInfo, typeof(HorzAlignmentAttribute));
			var horzAlignmentAttribute = attributeHorzAlign as HorzAlignmentAttribute;
			// Only Center is applied; any other alignment value leaves the cell's default.
			if (horzAlignmentAttribute != null && horzAlignmentAttribute.HorzAlignment.Equals(CoreEnums.HorzAlignment.Center))
			{
				tableColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			}
		}

        /// <summary>
        /// One editor shared by every hyperlink column and added to the grid's repository in
        /// DesignColumns.
        /// </summary>
        protected RepositoryItemHyperLinkEdit _HyperLinkEdit = new RepositoryItemHyperLinkEdit { AutoHeight = true };

        /// <summary>
        /// Empty by default; subclasses override it.
        /// </summary>
        protected virtual void hyperLinkEdit_OpenLink(object sender, OpenLinkEventArgs e)
        {
        }

        /// <summary>
        /// Empty by default; SetupColumn wires it to the shared hyperlink editor, so overrides
        /// react to clicks on any hyperlink column.
        /// </summary>
        protected virtual void OnHyperLinkEditClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Empty by default; called once per property column after its editor is chosen.
        /// </summary>
        protected virtual void AddCustomColumns(GridColumn gridColumn, PropertyInfo propertyInfo,
			EntityAttributesData attributes)
		{
		}

		#endregion
	}
}
