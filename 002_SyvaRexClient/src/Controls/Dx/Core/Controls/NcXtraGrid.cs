using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using log4net;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Client.Common.Utils.Files;
using SyvaRex.Client.Controls.Core.TableControl.Utils;
using SyvaRex.Client.Controls.Dx.Core.Forms;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Enums;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Data.Core.DTO;

namespace SyvaRex.Client.Controls.Dx.Core.Controls
{
    /// <summary>
    /// The client's table in the DevExpress suite: a grid view over a DataTable built from a list
    /// of DTOs (one column per property of the DTO type, in the type's sort order), with a status
    /// strip for summary messages and, when RecordsPerPage is above 0, a pager under the grid.
    /// Rows are found again by their "Id" column; the objects of the list the grid was filled
    /// with are returned for the selected rows. Grid layouts are kept per DTO type in the user's
    /// application data folder.
    /// </summary>
    public class NcXtraGrid : XtraUserControl, ITableComponent, ISupportInitialize
    {
        private const string IdColumnName = "Id";
        private const string LayoutFileSuffix = "_Grid";

        private static readonly ILog _Log = LogManager.GetLogger(typeof(NcXtraGrid));

        private IContainer components;
        private GridControl _GridControl;
        private GridView _GridView;
        private GridPagingControl _PagingControl;
        private StatusStrip _StatusStrip;
        private ToolStripStatusLabel _SummaryLabel;

        private Type _DataType;
        private DataTable _DataTable;
        private IList _DataSource = new ArrayList();
        private GridColumnsBuilder _ColumnsBuilder;
        private int _RecordsPerPage;
        private bool _IsGroupableView;
        private EnumSystem.FilterSearchType _FilterSearchType = EnumSystem.FilterSearchType.None;

        #region Events

        public event NcGridControlDoubleClickEventHandler RaiseNcGridControlDoubleClick;

        /// <summary>
        /// Raised when the user moves to another page or sorts a paged table: the range of the
        /// page and the sorted columns. The search and filter data are left to the table that
        /// holds the grid.
        /// </summary>
        public event GridPagingControl.RaiseFilterablePageChangedEventHandler RaisePageChanged;

        #endregion

        #region Constructor and designer

        public NcXtraGrid()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            components = new Container();
            _GridControl = new GridControl();
            _GridView = new GridView();
            _PagingControl = new GridPagingControl();
            _StatusStrip = new StatusStrip();
            _SummaryLabel = new ToolStripStatusLabel();
            ((ISupportInitialize)_GridControl).BeginInit();
            ((ISupportInitialize)_GridView).BeginInit();
            SuspendLayout();
            // _GridView
            _GridView.GridControl = _GridControl;
            _GridView.Name = "_GridView";
            _GridView.OptionsBehavior.Editable = false;
            _GridView.OptionsSelection.MultiSelect = false;
            _GridView.OptionsView.ShowGroupPanel = false;
            _GridView.OptionsView.ShowAutoFilterRow = false;
            _GridView.Appearance.FocusedRow.BackColor = Color.LemonChiffon;
            _GridView.Appearance.FocusedRow.ForeColor = Color.Black;
            _GridView.Appearance.FocusedRow.Options.UseBackColor = true;
            _GridView.Appearance.FocusedRow.Options.UseForeColor = true;
            _GridView.DoubleClick += OnGridViewDoubleClick;
            _GridView.EndSorting += OnGridViewEndSorting;
            // _GridControl
            _GridControl.Dock = DockStyle.Fill;
            _GridControl.MainView = _GridView;
            _GridControl.Name = "_GridControl";
            _GridControl.TabIndex = 0;
            // _PagingControl
            _PagingControl.Dock = DockStyle.Bottom;
            _PagingControl.Name = "_PagingControl";
            _PagingControl.Visible = false;
            _PagingControl.RaisePageChanged += OnPagingControlPageChanged;
            // _StatusStrip
            _StatusStrip.Dock = DockStyle.Bottom;
            _StatusStrip.Name = "_StatusStrip";
            _StatusStrip.SizingGrip = false;
            _StatusStrip.Items.Add(_SummaryLabel);
            _SummaryLabel.Name = "_SummaryLabel";
            _SummaryLabel.Spring = true;
            _SummaryLabel.TextAlign = ContentAlignment.MiddleLeft;
            // NcXtraGrid
            Controls.Add(_GridControl);
            Controls.Add(_PagingControl);
            Controls.Add(_StatusStrip);
            Name = "NcXtraGrid";
            Size = new Size(400, 300);
            ((ISupportInitialize)_GridView).EndInit();
            ((ISupportInitialize)_GridControl).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void BeginInit()
        {
            _GridControl.BeginInit();
        }

        public void EndInit()
        {
            _GridControl.EndInit();
        }

        #endregion

        #region Properties

        public GridControl GridControl
        {
            get { return _GridControl; }
        }

        public GridView GridView
        {
            get { return _GridView; }
        }

        public bool AllowMultiSelect
        {
            get { return _GridView.OptionsSelection.MultiSelect; }
            set { _GridView.OptionsSelection.MultiSelect = value; }
        }

        public bool IsEditable
        {
            get { return _GridView.OptionsBehavior.Editable; }
            set { _GridView.OptionsBehavior.Editable = value; }
        }

        /// <summary>
        /// The groupable view shows the group panel, where the user drags the columns to group by.
        /// </summary>
        public bool IsGroupableView
        {
            get { return _IsGroupableView; }
            set
            {
                _IsGroupableView = value;
                _GridView.OptionsView.ShowGroupPanel = value;
                if (!value)
                {
                    _GridView.ClearGrouping();
                }
            }
        }

        public bool ShowGroupPanel
        {
            get { return _GridView.OptionsView.ShowGroupPanel; }
            set { _GridView.OptionsView.ShowGroupPanel = value; }
        }

        public bool ShowAutoFilterRow
        {
            get { return _GridView.OptionsView.ShowAutoFilterRow; }
            set { _GridView.OptionsView.ShowAutoFilterRow = value; }
        }

        public bool UseEmbeddedNavigator
        {
            get { return _GridControl.UseEmbeddedNavigator; }
            set { _GridControl.UseEmbeddedNavigator = value; }
        }

        public bool ShowStatusStrip
        {
            get { return _StatusStrip.Visible; }
            set { _StatusStrip.Visible = value; }
        }

        /// <summary>
        /// The page size of a paged table; 0 shows all records at once and hides the pager.
        /// </summary>
        public int RecordsPerPage
        {
            get { return _RecordsPerPage; }
            set
            {
                _RecordsPerPage = value;
                _PagingControl.Visible = value > 0;
            }
        }

        public int RowCount
        {
            get { return _GridView.RowCount; }
        }

        /// <summary>
        /// The number of visible columns, the columns GetCellValueAt counts.
        /// </summary>
        public int ColumnsCount
        {
            get { return _GridView.GetVisibleColumns().Count; }
        }

        public Type DataType
        {
            get { return _DataType; }
        }

        public EnumSystem.FilterSearchType FilterSearchType
        {
            set { _FilterSearchType = value; }
        }

        public bool IsAdvancedFilterOn
        {
            get { return _FilterSearchType == EnumSystem.FilterSearchType.Advanced; }
        }

        public bool IsTextFilterOn
        {
            get { return _FilterSearchType == EnumSystem.FilterSearchType.Text; }
        }

        #endregion

        #region Data

        public IList GetDataSource()
        {
            return _DataSource;
        }

        /// <summary>
        /// Builds the columns of dtoType and shows the list; a null list shows an empty table.
        /// </summary>
        public void InitGrid(Type dtoType, IList dataSource)
        {
            _DataType = dtoType;
            _DataSource = dataSource ?? new ArrayList();
            _GridView.BeginUpdate();
            try
            {
                _DataTable = DataTableUtils.GetInstance().GetDataTableFromType(dtoType);
                DataTableUtils.GetInstance().FillDataTableWithRows(ref _DataTable, _DataSource);
                _ColumnsBuilder = new GridColumnsBuilder(dtoType, _GridView, _GridControl);
                _ColumnsBuilder.DesignColumns();
                _GridControl.DataSource = _DataTable;
            }
            finally
            {
                _GridView.EndUpdate();
            }
        }

        /// <summary>
        /// Shows another list of the same DTO type and keeps the columns as the user arranged
        /// them.
        /// </summary>
        public void RefreshGridDataSource(IList source)
        {
            if (_DataTable == null)
            {
                if (_DataType != null)
                {
                    InitGrid(_DataType, source);
                }
                return;
            }
            _DataSource = source ?? new ArrayList();
            _GridView.BeginDataUpdate();
            try
            {
                _DataTable.Rows.Clear();
                DataTableUtils.GetInstance().FillDataTableWithRows(ref _DataTable, _DataSource);
            }
            finally
            {
                _GridView.EndDataUpdate();
            }
            _GridView.RefreshData();
        }

        /// <summary>
        /// Binds the grid to the view of a table the caller built, for picking rows from it.
        /// </summary>
        public void SetDataToSelect(DataView dataView)
        {
            _DataTable = dataView.Table;
            _DataSource = new ArrayList();
            _GridControl.DataSource = dataView;
            _GridView.PopulateColumns();
        }

        public void SwitchTableView(IList list, bool isGroupableView)
        {
            IsGroupableView = isGroupableView;
            RefreshGridDataSource(list);
        }

        /// <summary>
        /// Removes the selected rows, after their records were deleted.
        /// </summary>
        public void RemoveDataGridViewRow()
        {
            int[] selectedRows = _GridView.GetSelectedRows();
            List<DataRow> rows = new List<DataRow>();
            List<object> items = new List<object>();
            foreach (int rowHandle in selectedRows)
            {
                DataRow row = _GridView.GetDataRow(rowHandle);
                if (row != null)
                {
                    rows.Add(row);
                    object item = GetListItem(rowHandle);
                    if (item != null)
                    {
                        items.Add(item);
                    }
                }
            }
            foreach (object item in items)
            {
                _DataSource.Remove(item);
            }
            foreach (DataRow row in rows)
            {
                _DataTable.Rows.Remove(row);
            }
            _DataTable.AcceptChanges();
        }

        /// <summary>
        /// Shows the new values of a record that is in the table, found by its id.
        /// </summary>
        public void UpdateDataRow(object data)
        {
            if (_DataTable == null || data == null)
            {
                return;
            }
            object id = GetId(data);
            DataRow row = FindRow(id);
            if (row == null)
            {
                AddDataRow(data);
                return;
            }
            int index = _DataTable.Rows.IndexOf(row);
            DataRow newRow = DataTableUtils.GetInstance().CreateDataRow(_DataTable, data, data.GetType());
            row.ItemArray = newRow.ItemArray;
            _DataTable.AcceptChanges();
            if (index >= 0 && index < _DataSource.Count)
            {
                _DataSource[index] = data;
            }
        }

        public void AddDataRow(object data)
        {
            if (_DataTable == null || data == null)
            {
                return;
            }
            _DataTable.Rows.Add(DataTableUtils.GetInstance().CreateDataRow(_DataTable, data, data.GetType()));
            _DataTable.AcceptChanges();
            _DataSource.Add(data);
        }

        public object GetCellValueAt(int row, int col)
        {
            List<GridColumn> columns = _GridView.GetVisibleColumns();
            if (col < 0 || col >= columns.Count)
            {
                return null;
            }
            object value = _GridView.GetRowCellValue(row, columns[col]);
            return value == DBNull.Value ? null : value;
        }

        private DataRow FindRow(object id)
        {
            if (id == null || _DataTable == null || !_DataTable.Columns.Contains(IdColumnName))
            {
                return null;
            }
            foreach (DataRow row in _DataTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted && id.Equals(row[IdColumnName]))
                {
                    return row;
                }
            }
            return null;
        }

        private static object GetId(object data)
        {
            IGenericBaseDTO dto = data as IGenericBaseDTO;
            if (dto != null)
            {
                return dto.Id;
            }
            System.Reflection.PropertyInfo idProperty = data.GetType().GetProperty(IdColumnName);
            return idProperty == null ? null : idProperty.GetValue(data, null);
        }

        /// <summary>
        /// The object of the list the row was made from; the rows of the DataTable follow the
        /// list's order.
        /// </summary>
        private object GetListItem(int rowHandle)
        {
            int index = _GridView.GetDataSourceRowIndex(rowHandle);
            if (index >= 0 && index < _DataSource.Count)
            {
                return _DataSource[index];
            }
            return null;
        }

        #endregion

        #region Selection

        public object GetSelectedObjectId()
        {
            return GetSelectedObjectId(IdColumnName);
        }

        /// <summary>
        /// The value of the column of the focused row, or null when no data row is focused.
        /// </summary>
        public object GetSelectedObjectId(string propertyName)
        {
            int rowHandle = _GridView.FocusedRowHandle;
            if (!_GridView.IsDataRow(rowHandle) || _GridView.Columns[propertyName] == null && !HasTableColumn(propertyName))
            {
                return null;
            }
            object value = _GridView.GetRowCellValue(rowHandle, propertyName);
            return value == DBNull.Value ? null : value;
        }

        private bool HasTableColumn(string propertyName)
        {
            return _DataTable != null && _DataTable.Columns.Contains(propertyName);
        }

        /// <summary>
        /// The id of the record a many-to-many table links to, which its DTO carries as "Id" like
        /// any other table.
        /// </summary>
        public object GetSelectedManyToManyObjectId()
        {
            return GetSelectedObjectId();
        }

        public object GetSelectedObjectIdByRowIndex()
        {
            int[] selectedRows = _GridView.GetSelectedRows();
            if (selectedRows.Length == 0)
            {
                return null;
            }
            object value = _GridView.GetRowCellValue(selectedRows[0], IdColumnName);
            return value == DBNull.Value ? null : value;
        }

        public object GetPreviousObjectId()
        {
            return NcXtraGridManager.GetPreviousObjectId(_GridView);
        }

        public object GetNextObjectId()
        {
            return NcXtraGridManager.GetNextObjectId(_GridView, _GridControl);
        }

        public IList<int> GetSelectedObjectsIds()
        {
            List<int> ids = new List<int>();
            foreach (object id in GetSelectedIds())
            {
                if (id is int)
                {
                    ids.Add((int)id);
                }
            }
            return ids;
        }

        public IList GetSelectedIds()
        {
            ArrayList ids = new ArrayList();
            foreach (int rowHandle in _GridView.GetSelectedRows())
            {
                if (!_GridView.IsDataRow(rowHandle))
                {
                    continue;
                }
                object id = _GridView.GetRowCellValue(rowHandle, IdColumnName);
                if (id != null && id != DBNull.Value)
                {
                    ids.Add(id);
                }
            }
            return ids;
        }

        /// <summary>
        /// The objects of the list behind the selected rows.
        /// </summary>
        public IList GetSelectedObjects()
        {
            ArrayList objects = new ArrayList();
            foreach (int rowHandle in _GridView.GetSelectedRows())
            {
                if (!_GridView.IsDataRow(rowHandle))
                {
                    continue;
                }
                object item = GetListItem(rowHandle);
                objects.Add(item ?? _GridView.GetRow(rowHandle));
            }
            return objects;
        }

        /// <summary>
        /// Makes the focused row the selection.
        /// </summary>
        public void SelectRow()
        {
            int rowHandle = _GridView.FocusedRowHandle;
            if (_GridView.IsDataRow(rowHandle))
            {
                _GridView.ClearSelection();
                _GridView.SelectRow(rowHandle);
            }
        }

        public void ClearSelection()
        {
            _GridView.ClearSelection();
        }

        public void SelectAll()
        {
            _GridView.SelectAll();
        }

        /// <summary>
        /// Focuses and shows the row of the record; returns its row handle, or the invalid row
        /// handle when the record is not in the table.
        /// </summary>
        public int MakeRowVisible(IGenericBaseDTO data)
        {
            DataRow row = data == null ? null : FindRow(data.Id);
            if (row == null)
            {
                return GridControl.InvalidRowHandle;
            }
            int rowHandle = _GridView.GetRowHandle(_DataTable.Rows.IndexOf(row));
            _GridView.FocusedRowHandle = rowHandle;
            _GridView.MakeRowVisible(rowHandle);
            SelectRow();
            return rowHandle;
        }

        /// <summary>
        /// Check boxes in front of the rows select several rows at once.
        /// </summary>
        public void ShowCheckMarkMultiSelection(bool allowMultiSelect)
        {
            _GridView.OptionsSelection.MultiSelect = allowMultiSelect;
            _GridView.OptionsSelection.MultiSelectMode = allowMultiSelect
                                                             ? DevExpress.XtraGrid.Views.Base.GridMultiSelectMode.CheckBoxRowSelect
                                                             : DevExpress.XtraGrid.Views.Base.GridMultiSelectMode.RowSelect;
        }

        public void AddSelectionChangedEventHandler(EventHandler eventHandler)
        {
            _GridView.FocusedRowChanged += delegate(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
                                               {
                                                   eventHandler(sender, e);
                                               };
        }

        /// <summary>
        /// A right click focuses and selects the row under the mouse, so the context menu acts on
        /// that row.
        /// </summary>
        public void AddCellMouseDownEventHandler()
        {
            _GridView.MouseDown += OnGridViewMouseDown;
        }

        private void OnGridViewMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            GridHitInfo hitInfo = _GridView.CalcHitInfo(e.Location);
            if (hitInfo.InRow && _GridView.IsDataRow(hitInfo.RowHandle))
            {
                _GridView.FocusedRowHandle = hitInfo.RowHandle;
                SelectRow();
            }
        }

        private void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            Point point = _GridControl.PointToClient(MousePosition);
            GridHitInfo hitInfo = _GridView.CalcHitInfo(point);
            // Double clicks on the headers, the group panel or the auto filter row open nothing.
            if (hitInfo.InRow && _GridView.IsDataRow(hitInfo.RowHandle) && RaiseNcGridControlDoubleClick != null)
            {
                RaiseNcGridControlDoubleClick(this, e);
            }
        }

        #endregion

        #region Grouping and columns

        public void GroupBy(IList<string> fieldNames)
        {
            _GridView.BeginUpdate();
            try
            {
                _GridView.ClearGrouping();
                int groupIndex = 0;
                foreach (string fieldName in fieldNames)
                {
                    GridColumn column = _GridView.Columns[fieldName];
                    if (column != null)
                    {
                        column.GroupIndex = groupIndex++;
                    }
                }
            }
            finally
            {
                _GridView.EndUpdate();
            }
            _GridView.ExpandAllGroups();
        }

        public bool IsGrouped()
        {
            return _GridView.GroupCount > 0;
        }

        public void BestFitColumns()
        {
            _GridView.BestFitColumns();
        }

        /// <summary>
        /// The DevExpress table has no view combo in the toolbar; the group panel of the groupable
        /// view replaces it.
        /// </summary>
        public bool IsTableGroupableView(ToolStripComboBox control)
        {
            return _IsGroupableView;
        }

        public ToolStripComboBox ClearGroupableCombo(ActionsManager manager)
        {
            return null;
        }

        /// <summary>
        /// Filters the column of the DTO property whose root property is rootPropertyName by the
        /// text, as the auto filter row does.
        /// </summary>
        public void FilterWhenRootPropertyTextChanged(string rootPropertyName, string text)
        {
            foreach (GridColumn column in GetRootPropertyColumns(rootPropertyName))
            {
                _GridView.SetAutoFilterValue(column, text);
            }
        }

        public void ClearGridColumnsWithRootPropertyFilters()
        {
            foreach (GridColumn column in GetRootPropertyColumns(null))
            {
                _GridView.SetAutoFilterValue(column, null);
            }
        }

        /// <summary>
        /// The columns whose DTO property names a root property: that root property, or any when
        /// rootPropertyName is null.
        /// </summary>
        private IList<GridColumn> GetRootPropertyColumns(string rootPropertyName)
        {
            List<GridColumn> columns = new List<GridColumn>();
            if (_DataType == null)
            {
                return columns;
            }
            foreach (GridColumn column in _GridView.Columns)
            {
                if (_DataType.GetProperty(column.FieldName) == null)
                {
                    continue;
                }
                string rootName = AttributeManager.Instance().RootPropertyNameAttributeValue(_DataType, column.FieldName);
                if (rootName != null && (rootPropertyName == null || rootName.Equals(rootPropertyName)))
                {
                    columns.Add(column);
                }
            }
            return columns;
        }

        /// <summary>
        /// The columns the user sorted by, in the order of sorting, for loading pages in the
        /// same order.
        /// </summary>
        public ICollection<SortTuple> GetClientSortedColumns(Type dtoType)
        {
            List<GridColumn> sortedColumns = new List<GridColumn>();
            foreach (GridColumn column in _GridView.Columns)
            {
                if (column.SortOrder != ColumnSortOrder.None && (dtoType == null || dtoType.GetProperty(column.FieldName) != null))
                {
                    sortedColumns.Add(column);
                }
            }
            sortedColumns.Sort((a, b) => a.SortIndex.CompareTo(b.SortIndex));
            List<SortTuple> sortTuples = new List<SortTuple>();
            foreach (GridColumn column in sortedColumns)
            {
                sortTuples.Add(new SortTuple(column.FieldName, column.SortOrder == ColumnSortOrder.Descending
                                                                   ? CoreEnums.SortType.Descending
                                                                   : CoreEnums.SortType.Ascending));
            }
            return sortTuples;
        }

        #endregion

        #region Paging

        public void BuildPagingGrid(Type dataType)
        {
            InitGrid(dataType, new ArrayList());
        }

        public void FillPagingGridWithData(Type dataType, IList dataSource)
        {
            if (_DataTable == null || !dataType.Equals(_DataType))
            {
                InitGrid(dataType, dataSource);
            }
            else
            {
                RefreshGridDataSource(dataSource);
            }
        }

        public void SetGridPagingControl(int countOfAllItems, int itemsPerPage)
        {
            _PagingControl.Visible = itemsPerPage > 0;
            _PagingControl.SetPaging(countOfAllItems, itemsPerPage);
        }

        public void ResetGridPagingControl(int count, int itemsPerPage)
        {
            _PagingControl.Visible = itemsPerPage > 0;
            _PagingControl.ResetPaging(count, itemsPerPage);
        }

        private void OnPagingControlPageChanged(int startItem, int endItem)
        {
            if (RaisePageChanged != null)
            {
                RaisePageChanged(startItem, endItem, GetClientSortedColumns(_DataType), null, null);
            }
        }

        /// <summary>
        /// A paged table holds one page only, so a new sort order loads the page again from the
        /// server, sorted there.
        /// </summary>
        private void OnGridViewEndSorting(object sender, EventArgs e)
        {
            if (_RecordsPerPage > 0 && _PagingControl.Visible)
            {
                _PagingControl.RefreshCurrentPage();
            }
        }

        #endregion

        #region Search

        /// <summary>
        /// Shows the records a full-text search found, best match first, in place of the page.
        /// </summary>
        public void ShowGenericByRelevanceSearchData(Type dtoType, IList dataList)
        {
            _PagingControl.Visible = false;
            InitGrid(dtoType, dataList);
            ShowSummaryMessage(LocalizationManager.GetLocalizedText(NcResx.SummaryMessageNumberOfRecords) + ": " +
                               (dataList == null ? 0 : dataList.Count));
        }

        public void DisableComponentShown()
        {
            _GridControl.Enabled = false;
        }

        public void EnableComponentShown()
        {
            _GridControl.Enabled = true;
        }

        /// <summary>
        /// The focused row as a find item (its row handle).
        /// </summary>
        public object CurrentItem()
        {
            return _GridView.FocusedRowHandle < 0 ? 0 : _GridView.FocusedRowHandle;
        }

        /// <summary>
        /// Focuses the row of the found item and the first column whose text holds the searched
        /// text.
        /// </summary>
        public void SelectItem(object item, string searchedText, bool caseSensitive)
        {
            int rowHandle = (int)item;
            _GridView.FocusedRowHandle = rowHandle;
            _GridView.MakeRowVisible(rowHandle);
            SelectRow();
            if (string.IsNullOrEmpty(searchedText))
            {
                return;
            }
            StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            foreach (GridColumn column in _GridView.GetVisibleColumns())
            {
                string text = _GridView.GetRowCellDisplayText(rowHandle, column);
                if (text != null && text.IndexOf(searchedText, comparison) >= 0)
                {
                    _GridView.FocusedColumn = column;
                    break;
                }
            }
        }

        #endregion

        #region Messages, print and export

        public void ShowSummaryMessage(string message)
        {
            _SummaryLabel.Text = message;
        }

        public void Preview(string titleKey)
        {
            _GridView.ShowPrintPreview();
        }

        public void Print(string titleKey)
        {
            _GridView.Print();
        }

        /// <summary>
        /// Opens the export dialog; the exported file names start with the name.
        /// </summary>
        public void Export(string fileName)
        {
            string prefix = _DataType == null ? fileName : LocalizationManager.GetLocalizedText(_DataType.Name);
            using (GridViewExportForm exportForm = new GridViewExportForm(_GridView, prefix))
            {
                exportForm.ShowDialog(FindForm());
            }
        }

        #endregion

        #region Layout

        /// <summary>
        /// The layout file of the DTO type in the user's application data folder.
        /// </summary>
        public string GetFileName()
        {
            string typeName = _DataType == null ? Name : _DataType.FullName;
            return Path.Combine(ApplicationUtils.GetInstance().GetApplicationDataFolderName(), typeName + LayoutFileSuffix + ".xml");
        }

        public void SaveLayoutToXml(string fileName)
        {
            if (_DataType == null)
            {
                return;
            }
            try
            {
                string folder = Path.GetDirectoryName(fileName);
                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                _GridView.SaveLayoutToXml(fileName);
            }
            catch (Exception ex)
            {
                // A layout that cannot be written is only lost, the table works on.
                _Log.Warn("The grid layout could not be saved to " + fileName, ex);
            }
        }

        public void RestoreLayoutFromXml(string fileName)
        {
            try
            {
                _GridView.RestoreLayoutFromXml(fileName);
            }
            catch (Exception ex)
            {
                _Log.Warn("The grid layout could not be read from " + fileName, ex);
            }
        }

        /// <summary>
        /// Forgets the stored layout and puts the columns back as the DTO type defines them.
        /// </summary>
        public void ResetGridLayout(string fileName)
        {
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            if (_ColumnsBuilder != null)
            {
                _GridView.ClearGrouping();
                _GridView.ClearSorting();
                _GridView.ClearColumnsFilter();
                _ColumnsBuilder.DesignColumns();
            }
        }

        #endregion
    }
}
