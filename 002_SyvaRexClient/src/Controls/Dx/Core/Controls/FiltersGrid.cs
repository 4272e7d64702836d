/*
 * Shows a list of objects of one type in a read-only DevExpress grid, with an extra delete-button
 * column, and forwards delete clicks and row focus changes as events. InitGrid must run first: it
 * stores the type, builds and fills a DataTable from the list through DataTableUtils, creates one
 * column per property in the order CollectionUtils.SortProperties returns plus the delete column,
 * then binds the table. The refresh methods later rebuild only the DataTable and rebind it,
 * keeping the columns designed for the stored type. Both events go through
 * ExceptionEventHandler.Run. A delete click removes nothing by itself; rows leave the table only
 * through RemoveDataGridViewRow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Controls.Core.TableControl.Utils;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Attributes.Controls;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Controls.Dx.Core.Controls {
    /// <summary>
    /// Filters grid
    /// </summary>
    public class FiltersGrid : XtraUserControl {
        /// <summary>
        /// Gets fired whenever the delete button of a row
        /// gets clicked.
        /// </summary>
        public event EventHandler RaiseDelete;

        /// <summary>
        /// Gets fired whenever a record gets selected
        /// </summary>
        public event EventHandler RaiseRecordSelected;


        /// <summary>
        /// Constructor.
        /// </summary>
        public FiltersGrid() {
            InitializeComponent();

            // Replaces the "FiltersGrid" name set in InitializeComponent.
            Name = "_Table";
        }


        /// <summary>
        /// Inits all the Grids Columns, 
        /// and binds the dataSource.
        /// Designs the whole Grid.
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="dataSource"></param>
        public void InitGrid(Type dataType, IList dataSource) {
            // SetDataSource and DesignGrid both read _DataType, for the table schema and for the
            // column captions, so it has to be set before either runs.
            _DataType = dataType;
            
            SetDataSource(dataSource);
            
            DesignGrid();
            
            // BestFitColumns runs after binding, so column widths are fitted to the loaded rows.
            _GridControl.DataSource = _DataTable;
            _GridView.BestFitColumns();
        }



        /// <summary>
        /// Designs the whole grid
        /// </summary>
        private void DesignGrid() {
            DesignColumns();
        }


        /// <summary>
        /// Designs the columns of the grid
        /// </summary>
        private void DesignColumns() {
            // Each entry's Value carries the PropertyInfo together with its visibility, read-only,
            // width and fixed-width flags, and entries come in display order.
            var fieldOrderDictionary = CollectionUtils.SortProperties(_DataType);
            #region Columns
            // BeginUpdate and the EndUpdate below bracket clearing and re-adding all columns, the
            // delete column included, so the view redraws once.
            _GridView.BeginUpdate();
            _GridView.Columns.Clear();
            foreach (var kvp in fieldOrderDictionary) {
                var propertyInfoData = kvp.Value;
                var propertyInfo = propertyInfoData.PropertyInfo;
                var isVisible = propertyInfoData.IsVisible;
                var isReadOnlyProperty = propertyInfoData.IsReadOnly;
                var propertyName = propertyInfo.Name;
                var width = propertyInfoData.EditControlWidth;
                var isFixedWidth = propertyInfoData.IsFixedWidth;
                SetupColumn(propertyInfo, propertyName, isVisible,
                    isReadOnlyProperty, width, isFixedWidth);
            }
            #endregion

            CreateDeleteButton();

            _GridView.EndUpdate();
        }


        /// <summary>
        /// Setup single column
        /// </summary>
        /// <param name="propertyInfo"></param>
        /// <param name="isVisible"></param>
        /// <param name="isReadOnlyProperty"></param>
        private void SetupColumn(PropertyInfo propertyInfo, string propertyName, bool isVisible, bool isReadOnlyProperty, int? width, bool isFixedWidth) {
            #region GridColumn Creation
            //create grid column
            GridView gridView = _GridView;
            // A column is looked up by field name and added only if it is absent, so a property
            // never gets two columns.
            GridColumn gridColumn = gridView.Columns[propertyName];
            if (gridColumn == null) {
                gridView.Columns.AddField(propertyName);

                gridColumn = gridView.Columns[propertyName];
            }

            #endregion

            //set caption and visibility
            string text = _DataType.Name + propertyInfo.Name;
            // The caption key is the type name followed by the property name; a type Filter with a
            // property Name gives the key "FilterName". The localized text then serves as both
            // caption and tooltip.
            string translation = LocalizationManager.GetLocalizedText(text);
            gridColumn.Caption = translation;
            gridColumn.Visible = isVisible;
            gridColumn.OptionsColumn.FixedWidth = isFixedWidth;
            // AllowSize is the inverse of isFixedWidth, so fixed-width columns cannot be resized.
            // AllowEdit is false, which makes every data column read-only whatever the property's
            // read-only flag says.
            gridColumn.OptionsColumn.AllowSize = !isFixedWidth;
            gridColumn.OptionsColumn.AllowEdit = false;


            // Optional attributes on the property adjust the column: HideCaption hides the header
            // text, and the image attributes set the header image index and its alignment.
            HideCaptionAttribute hideCaptionAttribute =
                Attribute.GetCustomAttribute(propertyInfo, typeof(HideCaptionAttribute)) as HideCaptionAttribute;
            if (hideCaptionAttribute != null) {
                gridColumn.OptionsColumn.ShowCaption = false;
            }

            GridColumnImageIndexAttribute gridColumnImageIndex =
                Attribute.GetCustomAttribute(propertyInfo, typeof(GridColumnImageIndexAttribute)) as GridColumnImageIndexAttribute;
            if (gridColumnImageIndex != null) {
                gridColumn.ImageIndex = gridColumnImageIndex.ImageIndex;
            }

            //Set Tooltip
            gridColumn.ToolTip = gridColumn.Caption;

            GridColumnImageAlignmentAttribute gridColumnImageAlignment =
                Attribute.GetCustomAttribute(propertyInfo, typeof(GridColumnImageAlignmentAttribute)) as GridColumnImageAlignmentAttribute;
            if (gridColumnImageAlignment != null) {
                gridColumn.ImageAlignment = gridColumnImageAlignment.StringAlignment;
            }

            HorzAlignmentAttribute horzAlignmentAttribute =
                Attribute.GetCustomAttribute(propertyInfo, typeof(HorzAlignmentAttribute)) as HorzAlignmentAttribute;
            if (horzAlignmentAttribute != null) {
                if (horzAlignmentAttribute.HorzAlignment.Equals(Server.Common.Core.Enums.CoreEnums.HorzAlignment.Far)) {
                    gridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                }
            }
        }


        /// <summary>
        /// Create the delete button.
        /// </summary>
        private void CreateDeleteButton() {
            //create delete button
            RepositoryItemButtonEdit button = new RepositoryItemButtonEdit();
            // With its text editor disabled, the cell acts only as a clickable button, and its
            // first button shows the delete glyph.
            button.TextEditStyle = TextEditStyles.DisableTextEditor;
            button.ButtonClick += new ButtonPressedEventHandler(OnDeleteButtonClick);
            button.Buttons[0].Kind = ButtonPredefines.Glyph;
            button.Buttons[0].Image = Properties.Resources.grey_delete_24;
            // The item is registered in the grid's RepositoryItems so the column can use it as its
            // in-place editor.
            _GridControl.RepositoryItems.Add(button);

            _GridView.Columns.AddField("Delete").ColumnEdit = button;
            _GridView.Columns["Delete"].Visible = true;


            // The delete column gets a fixed width of 37 and no caption, sorting, filtering or
            // resizing. Its tooltip is the literal "Delete", not a localized text.
            GridColumn delete = _GridView.Columns["Delete"];
            delete.Caption = "";
            delete.ImageIndex = 3;
            delete.Width = 37;
            delete.OptionsColumn.FixedWidth = true;
            delete.OptionsColumn.AllowSize = false;
            delete.OptionsColumn.AllowSort = DefaultBoolean.False;
            delete.OptionsFilter.AllowFilter = false;
            delete.ColumnEdit = button;
            delete.OptionsColumn.ShowCaption = false;
            delete.ToolTip = "Delete";
        }


        /// <summary>
        /// Fires the Delete event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeleteButtonClick(object sender, ButtonPressedEventArgs e) {
            #region Propagate DeleteButtonClick
            // The click is forwarded only when a handler is subscribed, and sender and
            // ButtonPressedEventArgs are passed on unchanged.
            if (RaiseDelete != null) {
                ExceptionEventHandler.Run(RaiseDelete, sender, e);
            }
            #endregion
        }


        /// <summary>
        /// Sets the datasource
        /// </summary>
        /// <param name="dataSource"></param>
        private void SetDataSource(IList dataSource) {
            // Every call builds a fresh table from _DataType and adds the list's items as rows.
            // The previous table is replaced, not cleared.
            _DataTable = DataTableUtils.GetInstance().GetDataTableFromType(_DataType);
            DataTableUtils.GetInstance().FillDataTableWithRows(ref _DataTable, dataSource);
        }


        /// <summary>
        /// Selects a row in the grid.
        /// </summary>
        /// <param name="selectedIndex"></param>
        public void SelectRow(int selectedIndex, int i, bool raiseRecordSelected) {
            // selectedIndex is used directly as a row handle. Moving the focus this way can raise
            // FocusedRowChanged, and so RaiseRecordSelected through OnRowFocusedRowChanged,
            // whatever raiseRecordSelected says.
            _GridView.FocusedRowHandle = selectedIndex;
            _GridView.SelectRow(selectedIndex);

            if (raiseRecordSelected) {
                // The event is raised with a null sender and null args, so handlers must not
                // depend on either.
                ExceptionEventHandler.Run(RaiseRecordSelected, null, null);
            }
        }


        /// <summary>
        /// Unselect the current row.
        /// </summary>
        public void UnSelectRow() {
            // Only the selection is cleared; the focused row handle is not changed here.
            _GridView.ClearSelection();
        }


        /// <summary>
        /// Gets the id of the selected object.
        /// </summary>
        /// <returns></returns>
        public object GetSelectedObjectId() {
            return NcXtraGridManager.GetSelectedObjectId(_GridView);
        }


        /// <summary>
        /// Refreshes the grids data source.
        /// </summary>
        /// <param name="dataSource"></param>
        public void RefreshGridDataSource(IList dataSource) {
            // The column layout is kept and only the rows change, so the new list must hold items
            // of the type given to InitGrid.
            SetDataSource(dataSource);
            _GridControl.DataSource = _DataTable;
        }


        /// <summary>
        /// Refreshes the grids data source and selects the last row.
        /// </summary>
        /// <param name="dataSource"></param>
        public void RefreshGridDataSourceAndSelectRow(IList dataSource) {
            // This is the last list item's index: 5 items give 4. An empty list gives -1, which is
            // passed on to SelectRow unchanged.
            int lastIndex = dataSource.Count - 1;

            RefreshGridDataSource(dataSource);

            // raiseRecordSelected is false here, so only the focus change itself can raise
            // RaiseRecordSelected.
            SelectRow(lastIndex, 0, false);
        }


        /// <summary>
        /// Gets the record count
        /// </summary>
        public int RecordCount {
            get {
                // Counts the rows of the table built by the last SetDataSource, so InitGrid must
                // have run before this is read.
                return _DataTable.Rows.Count;
            }
        }


        /// <summary>
        /// Removes the datagridview row.
        /// </summary>
        public void RemoveDataGridViewRow() {
            // Acts only when exactly one row is selected; with none or several selected it does
            // nothing.
            if (_GridView.SelectedRowsCount == 1) {
                DataTable dataTable = (DataTable)_GridControl.DataSource;
                int[] selectedRowHandlesArray = _GridView.GetSelectedRows();
                // The row handle is turned into its DataRowView and then its DataRow. The row is
                // then removed from the bound table by that row object, not by the handle, because
                // a handle can differ from the table index after sorting.
                DataRow dataRow = ((DataRowView)_GridView.GetRow(selectedRowHandlesArray[0])).Row;
                int dataRowIndex = dataTable.Rows.IndexOf(dataRow);
                // An index of -1 means the row is not in the table; nothing is removed, but the
                // grid is still refreshed.
                if (dataRowIndex != -1) {
                    dataTable.Rows.RemoveAt(dataRowIndex);
                }
                _GridControl.RefreshDataSource();
            }
        }


        /// <summary>
        /// Fires the RecordSelected event when the focused row changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRowFocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            #region Propagate RecordSelected
            // Raised on every focused row change, including those caused by SelectRow.
            ExceptionEventHandler.Run(RaiseRecordSelected, sender, e);
            #endregion
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }





        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this._GridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._GridControl = new DevExpress.XtraGrid.GridControl();
            ((System.ComponentModel.ISupportInitialize)this._GridView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this._GridControl).BeginInit();
            this.SuspendLayout();
            // 
            // _GridView
            // 
            this._GridView.Appearance.FocusedCell.BackColor = System.Drawing.Color.LemonChiffon;
            this._GridView.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this._GridView.Appearance.FocusedCell.Options.UseBackColor = true;
            this._GridView.Appearance.FocusedCell.Options.UseForeColor = true;
            this._GridView.Appearance.FocusedRow.BackColor = System.Drawing.Color.LemonChiffon;
            this._GridView.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this._GridView.Appearance.FocusedRow.Options.UseBackColor = true;
            this._GridView.Appearance.FocusedRow.Options.UseForeColor = true;
            this._GridView.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.LemonChiffon;
            this._GridView.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
            this._GridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this._GridView.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this._GridView.GridControl = this._GridControl;
            this._GridView.Name = "_GridView";
            this._GridView.OptionsCustomization.AllowColumnMoving = false;
            this._GridView.OptionsCustomization.AllowColumnResizing = false;
            this._GridView.OptionsCustomization.AllowFilter = false;
            this._GridView.OptionsCustomization.AllowGroup = false;
            this._GridView.OptionsCustomization.AllowQuickHideColumns = false;
            this._GridView.OptionsMenu.EnableFooterMenu = false;
            this._GridView.OptionsView.ShowGroupPanel = false;
            this._GridView.OptionsView.ShowIndicator = false;
            this._GridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.OnRowFocusedRowChanged);
            // 
            // _GridControl
            // 
            this._GridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GridControl.Location = new System.Drawing.Point(0, 0);
            this._GridControl.MainView = this._GridView;
            this._GridControl.Name = "_GridControl";
            this._GridControl.Size = new System.Drawing.Size(256, 234);
            this._GridControl.TabIndex = 0;
            this._GridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._GridView});
            // 
            // FiltersGrid
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GridControl);
            this.Name = "FiltersGrid";
            this.Size = new System.Drawing.Size(256, 234);
            ((System.ComponentModel.ISupportInitialize)this._GridView).EndInit();
            ((System.ComponentModel.ISupportInitialize)this._GridControl).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private IContainer components;
        private GridControl _GridControl;
        private GridView _GridView;
        /// <summary>
        /// Set by InitGrid and read by SetDataSource and SetupColumn, so it must be set before any
        /// refresh.
        /// </summary>
        private Type _DataType;
        /// <summary>
        /// Replaced on each SetDataSource call, and it is the object bound to
        /// _GridControl.DataSource.
        /// </summary>
        private DataTable _DataTable;
    }
}
