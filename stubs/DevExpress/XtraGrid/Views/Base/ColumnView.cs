// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. A view with columns: it reads the data source through
// System.Windows.Forms.ListBindingHelper, filters and sorts the rows itself and numbers them with row
// handles (0, 1, ... in the shown order); the grid view then shows them in a DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class ColumnView : BaseView
    {
        private readonly GridColumnCollection _Columns;
        private readonly ColumnViewOptionsBehavior _OptionsBehavior;
        private readonly ColumnViewOptionsSelection _OptionsSelection;

        private IList _List;
        private PropertyDescriptorCollection _Properties;
        private IBindingList _BindingList;
        private bool _DataDirty = true;
        private readonly List<int> _Rows = new List<int>();
        private int[] _HandleByListIndex = new int[0];

        private object _FocusedKey;
        private int _FocusedHandle = GridControl.InvalidRowHandle;
        private GridColumn _FocusedColumn;
        private readonly HashSet<object> _SelectedKeys = new HashSet<object>();
        private bool _SingleSelectionCleared;
        private readonly Dictionary<object, Dictionary<string, object>> _UnboundValues = new Dictionary<object, Dictionary<string, object>>();
        private CriteriaOperator _ActiveFilterCriteria;
        private bool _ActiveFilterEnabled = true;

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event EventHandler ColumnFilterChanged;
        public event EventHandler EndSorting;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;

        protected ColumnView()
        {
            _Columns = new GridColumnCollection(this);
            _OptionsBehavior = new ColumnViewOptionsBehavior(this);
            _OptionsSelection = new ColumnViewOptionsSelection(this);
        }

        public GridColumnCollection Columns { get { return _Columns; } }
        public ColumnViewOptionsBehavior OptionsBehavior { get { return _OptionsBehavior; } }
        public ColumnViewOptionsSelection OptionsSelection { get { return _OptionsSelection; } }

        #region Data source

        protected internal override void OnDataSourceChanged()
        {
            BindList();
            if (_Columns.Count == 0 && _OptionsBehavior.AutoPopulateColumns && _Properties != null)
                PopulateColumns();
            _SelectedKeys.Clear();
            _UnboundValues.Clear();
            _FocusedKey = null;
            _FocusedHandle = GridControl.InvalidRowHandle;
            MarkDataDirty();
            EnsureData();
            if (RowCount > 0)
                SetFocusedRowHandleCore(0, true);
            LayoutChanged();
        }

        private void BindList()
        {
            if (_BindingList != null)
                _BindingList.ListChanged -= OnListChanged;
            object source = DataSource;
            _List = source == null ? null : ListBindingHelper.GetList(source, string.IsNullOrEmpty(DataMember) ? null : DataMember) as IList;
            if (_List == null && source is IEnumerable && !(source is string))
            {
                ArrayList copy = new ArrayList();
                foreach (object item in (IEnumerable)source)
                    copy.Add(item);
                _List = copy;
            }
            _Properties = _List == null ? null : ListBindingHelper.GetListItemProperties(_List);
            _BindingList = _List as IBindingList;
            if (_BindingList != null)
                _BindingList.ListChanged += OnListChanged;
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded
                || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
                || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
                _Properties = ListBindingHelper.GetListItemProperties(_List);
            MarkDataDirty();
            OnDataChanged();
        }

        /// <summary>
        /// The data changed underneath: the shown rows are refreshed.
        /// </summary>
        protected virtual void OnDataChanged()
        {
            LayoutChanged();
        }

        public override void RefreshData()
        {
            BindList();
            MarkDataDirty();
            LayoutChanged();
        }

        /// <summary>
        /// Adds a visible column for every field of the data source.
        /// </summary>
        public override void PopulateColumns()
        {
            if (_Properties == null)
                BindList();
            if (_Properties == null)
                return;
            BeginUpdate();
            try
            {
                _Columns.Clear();
                foreach (PropertyDescriptor property in _Properties)
                {
                    if (!property.IsBrowsable)
                        continue;
                    if (typeof(IList).IsAssignableFrom(property.PropertyType) && property.PropertyType != typeof(byte[]))
                        continue;
                    _Columns.AddVisible(property.Name);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        protected void MarkDataDirty()
        {
            _DataDirty = true;
        }

        /// <summary>
        /// Rebuilds the row order if the data, filter or sorting changed.
        /// </summary>
        protected internal void EnsureData()
        {
            if (_DataDirty)
                RebuildRows();
        }

        /// <summary>
        /// The columns to sort by, first to last (group columns come first in a grid view).
        /// </summary>
        protected virtual List<GridColumn> GetSortColumns()
        {
            List<GridColumn> sorted = new List<GridColumn>();
            foreach (GridColumn column in _Columns)
            {
                if (column.SortOrder != ColumnSortOrder.None)
                    sorted.Add(column);
            }
            sorted.Sort((a, b) => a.SortIndex.CompareTo(b.SortIndex));
            return sorted;
        }

        private void RebuildRows()
        {
            _DataDirty = false;
            _Rows.Clear();
            int count = _List == null ? 0 : _List.Count;
            _HandleByListIndex = new int[count];
            for (int i = 0; i < count; i++)
            {
                _HandleByListIndex[i] = GridControl.InvalidRowHandle;
                if (RowFits(i))
                    _Rows.Add(i);
            }
            List<GridColumn> sortColumns = GetSortColumns();
            if (sortColumns.Count > 0)
            {
                List<int> rows = new List<int>(_Rows);
                object[][] keys = new object[count][];
                foreach (int listIndex in rows)
                {
                    object[] rowKeys = new object[sortColumns.Count];
                    for (int c = 0; c < sortColumns.Count; c++)
                        rowKeys[c] = GetSortValue(listIndex, sortColumns[c]);
                    keys[listIndex] = rowKeys;
                }
                // A stable sort: equal rows keep the data source order.
                rows.Sort(delegate(int a, int b)
                {
                    for (int c = 0; c < sortColumns.Count; c++)
                    {
                        int result = CompareValues(keys[a][c], keys[b][c]);
                        if (result != 0)
                            return sortColumns[c].SortOrder == ColumnSortOrder.Descending ? -result : result;
                    }
                    return a.CompareTo(b);
                });
                _Rows.Clear();
                _Rows.AddRange(rows);
            }
            for (int handle = 0; handle < _Rows.Count; handle++)
                _HandleByListIndex[_Rows[handle]] = handle;
            int keptFocus = _FocusedKey == null ? GridControl.InvalidRowHandle : FindHandleByKey(_FocusedKey);
            if (keptFocus != GridControl.InvalidRowHandle)
                _FocusedHandle = keptFocus;
            else if (!IsGroupRowHandle(_FocusedHandle))
                _FocusedHandle = _Rows.Count > 0 ? Math.Min(Math.Max(0, _FocusedHandle), _Rows.Count - 1) : GridControl.InvalidRowHandle;
            _FocusedKey = IsDataRow(_FocusedHandle) ? GetRowKey(_FocusedHandle) : null;
            OnRowsRebuilt();
        }

        /// <summary>
        /// Called after filtering and sorting produced a new row order.
        /// </summary>
        protected virtual void OnRowsRebuilt()
        {
        }

        /// <summary>
        /// The value a row is sorted and grouped by in a column (the display text for lookups).
        /// </summary>
        internal object GetSortValueByHandle(int rowHandle, GridColumn column)
        {
            return IsDataRow(rowHandle) ? GetSortValue(_Rows[rowHandle], column) : null;
        }

        private object GetSortValue(int listIndex, GridColumn column)
        {
            object value = GetListValue(listIndex, column);
            RepositoryItemLookUpEditBase lookUp = column.ColumnEdit as RepositoryItemLookUpEditBase;
            if (lookUp != null)
                return lookUp.GetDisplayText(value);
            return value;
        }

        internal static int CompareValues(object a, object b)
        {
            if (a is DBNull) a = null;
            if (b is DBNull) b = null;
            if (a == null && b == null) return 0;
            if (a == null) return -1;
            if (b == null) return 1;
            string sa = a as string;
            if (sa != null)
                return string.Compare(sa, b.ToString(), StringComparison.CurrentCultureIgnoreCase);
            if (a.GetType() == b.GetType())
            {
                IComparable comparable = a as IComparable;
                if (comparable != null)
                    return comparable.CompareTo(b);
            }
            if (FormatIsNumber(a) && FormatIsNumber(b))
                return Convert.ToDecimal(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(b, CultureInfo.InvariantCulture));
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        private static bool FormatIsNumber(object value)
        {
            return value is int || value is long || value is short || value is byte || value is decimal || value is double || value is float;
        }

        /// <summary>
        /// Whether a data source row passes the column filters and the view filter.
        /// </summary>
        private bool RowFits(int listIndex)
        {
            foreach (GridColumn column in _Columns)
            {
                ColumnFilterInfo info = column.FilterInfo;
                if (info.IsEmpty)
                    continue;
                if (!string.IsNullOrEmpty(info.AutoFilterText))
                {
                    string text = GetDisplayText(listIndex, column);
                    if (!AutoFilterMatches(column, text, info.AutoFilterText))
                        return false;
                }
                else if (!info.FilterCriteria.Fit(delegate(string field) { return GetListValue(listIndex, field); }))
                {
                    return false;
                }
            }
            if (_ActiveFilterEnabled && !ReferenceEquals(_ActiveFilterCriteria, null))
                return _ActiveFilterCriteria.Fit(delegate(string field) { return GetListValue(listIndex, field); });
            return true;
        }

        private static bool AutoFilterMatches(GridColumn column, string text, string filter)
        {
            switch (column.OptionsFilter.AutoFilterCondition)
            {
                case AutoFilterCondition.Contains:
                case AutoFilterCondition.Like:
                    return text.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0;
                case AutoFilterCondition.Equals:
                    return string.Equals(text, filter, StringComparison.CurrentCultureIgnoreCase);
                default:
                    return text.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase);
            }
        }

        #endregion

        #region Values

        private PropertyDescriptor FindProperty(string fieldName)
        {
            if (_Properties == null || string.IsNullOrEmpty(fieldName))
                return null;
            return _Properties.Find(fieldName, false) ?? _Properties.Find(fieldName, true);
        }

        /// <summary>
        /// Whether a column shows a field of the data source (rather than values set from code).
        /// </summary>
        public bool IsBoundColumn(GridColumn column)
        {
            return column != null && column.UnboundType == UnboundColumnType.Bound && FindProperty(column.FieldName) != null;
        }

        public Type GetColumnType(GridColumn column)
        {
            PropertyDescriptor property = column == null ? null : FindProperty(column.FieldName);
            if (property != null)
                return property.PropertyType;
            switch (column == null ? UnboundColumnType.Object : column.UnboundType)
            {
                case UnboundColumnType.Boolean: return typeof(bool);
                case UnboundColumnType.DateTime: return typeof(DateTime);
                case UnboundColumnType.Decimal: return typeof(decimal);
                case UnboundColumnType.Integer: return typeof(int);
                case UnboundColumnType.String: return typeof(string);
                default: return typeof(object);
            }
        }

        private object GetListItem(int listIndex)
        {
            return _List != null && listIndex >= 0 && listIndex < _List.Count ? _List[listIndex] : null;
        }

        private static object KeyOf(object item)
        {
            DataRowView rowView = item as DataRowView;
            return rowView != null ? rowView.Row : item;
        }

        private object GetRowKey(int rowHandle)
        {
            return KeyOf(GetRow(rowHandle));
        }

        private int FindHandleByKey(object key)
        {
            for (int handle = 0; handle < _Rows.Count; handle++)
            {
                if (Equals(KeyOf(GetListItem(_Rows[handle])), key))
                    return handle;
            }
            return GridControl.InvalidRowHandle;
        }

        internal object GetListValue(int listIndex, GridColumn column)
        {
            return GetListValue(listIndex, column == null ? null : column.FieldName, column);
        }

        private object GetListValue(int listIndex, string fieldName)
        {
            return GetListValue(listIndex, fieldName, _Columns.ColumnByFieldName(fieldName));
        }

        private object GetListValue(int listIndex, string fieldName, GridColumn column)
        {
            object item = GetListItem(listIndex);
            if (item == null)
                return null;
            PropertyDescriptor property = column != null && column.UnboundType != UnboundColumnType.Bound ? null : FindProperty(fieldName);
            if (property != null)
            {
                object value = property.GetValue(item);
                return value is DBNull ? null : value;
            }
            Dictionary<string, object> values;
            object unbound;
            if (fieldName != null && _UnboundValues.TryGetValue(KeyOf(item), out values) && values.TryGetValue(fieldName, out unbound))
                return unbound;
            return null;
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            if (!IsDataRow(rowHandle))
                return null;
            return GetListValue(_Rows[rowHandle], fieldName);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            if (!IsDataRow(rowHandle) || column == null)
                return null;
            return GetListValue(_Rows[rowHandle], column);
        }

        public object GetFocusedRowCellValue(string fieldName)
        {
            return GetRowCellValue(FocusedRowHandle, fieldName);
        }

        public object GetFocusedRowCellValue(GridColumn column)
        {
            return GetRowCellValue(FocusedRowHandle, column);
        }

        public object GetListSourceRowCellValue(int listSourceRowIndex, string fieldName)
        {
            return GetListValue(listSourceRowIndex, fieldName);
        }

        /// <summary>
        /// The text a cell shows (through the column editor and display format).
        /// </summary>
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            if (!IsDataRow(rowHandle) || column == null)
                return string.Empty;
            return GetDisplayText(_Rows[rowHandle], column, rowHandle);
        }

        public string GetRowCellDisplayText(int rowHandle, string fieldName)
        {
            return GetRowCellDisplayText(rowHandle, _Columns[fieldName]);
        }

        private string GetDisplayText(int listIndex, GridColumn column)
        {
            return GetDisplayText(listIndex, column, _HandleByListIndex.Length > listIndex ? _HandleByListIndex[listIndex] : GridControl.InvalidRowHandle);
        }

        private string GetDisplayText(int listIndex, GridColumn column, int rowHandle)
        {
            object value = GetListValue(listIndex, column);
            return GetColumnDisplayText(column, value, rowHandle);
        }

        /// <summary>
        /// The text of a value in a column: its editor's display text, else its display format.
        /// </summary>
        public string GetColumnDisplayText(GridColumn column, object value, int rowHandle)
        {
            string text;
            if (column.ColumnEdit != null && !(column.ColumnEdit is RepositoryItemCheckEdit))
                text = column.DisplayFormat.IsEmpty ? column.ColumnEdit.GetDisplayText(value) : column.ColumnEdit.GetDisplayText(column.DisplayFormat, value);
            else if (value == null || value is DBNull)
                text = string.Empty;
            else if (!column.DisplayFormat.IsEmpty)
                text = column.DisplayFormat.GetDisplayText(value);
            else if (value is byte[] || value is System.Drawing.Image)
                text = string.Empty;
            else
                text = Convert.ToString(value, CultureInfo.CurrentCulture);
            CustomColumnDisplayTextEventHandler handler = CustomColumnDisplayText;
            if (handler != null)
            {
                CustomColumnDisplayTextEventArgs args = new CustomColumnDisplayTextEventArgs(rowHandle, column, value, text);
                handler(this, args);
                text = args.DisplayText ?? string.Empty;
            }
            return text;
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            GridColumn column = _Columns[fieldName];
            if (column != null)
            {
                SetRowCellValue(rowHandle, column, value);
                return;
            }
            if (!IsDataRow(rowHandle))
                return;
            SetListValue(_Rows[rowHandle], fieldName, null, value);
            LayoutChanged();
        }

        /// <summary>
        /// Writes a cell: bound columns write to the data source (converting the value to the field
        /// type), unbound columns keep the value with the row.
        /// </summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (!IsDataRow(rowHandle) || column == null)
                return;
            CellValueChangedEventHandler changing = CellValueChanging;
            if (changing != null)
                changing(this, new CellValueChangedEventArgs(rowHandle, column, value));
            object key = GetRowKey(rowHandle);
            SetListValue(_Rows[rowHandle], column.FieldName, column, value);
            int handle = FindHandleByKey(key);
            if (_DataDirty)
            {
                EnsureData();
                handle = FindHandleByKey(key);
            }
            CellValueChangedEventHandler changed = CellValueChanged;
            if (changed != null)
                changed(this, new CellValueChangedEventArgs(handle == GridControl.InvalidRowHandle ? rowHandle : handle, column, value));
            LayoutChanged();
        }

        public void SetFocusedRowCellValue(string fieldName, object value)
        {
            SetRowCellValue(FocusedRowHandle, fieldName, value);
        }

        public void SetFocusedRowCellValue(GridColumn column, object value)
        {
            SetRowCellValue(FocusedRowHandle, column, value);
        }

        private void SetListValue(int listIndex, string fieldName, GridColumn column, object value)
        {
            object item = GetListItem(listIndex);
            if (item == null)
                return;
            PropertyDescriptor property = column != null && column.UnboundType != UnboundColumnType.Bound ? null : FindProperty(fieldName);
            if (property == null)
            {
                Dictionary<string, object> values;
                object key = KeyOf(item);
                if (!_UnboundValues.TryGetValue(key, out values))
                {
                    values = new Dictionary<string, object>();
                    _UnboundValues[key] = values;
                }
                values[fieldName] = value;
                return;
            }
            if (property.IsReadOnly)
                return;
            object converted = ConvertValue(value, property.PropertyType);
            if (converted == null && item is DataRowView)
                converted = DBNull.Value;
            property.SetValue(item, converted);
            DataRowView rowView = item as DataRowView;
            if (rowView != null && rowView.IsEdit)
                rowView.EndEdit();
            MarkDataDirty();
        }

        /// <summary>
        /// A value converted to a field type (text is parsed with the current culture).
        /// </summary>
        internal static object ConvertValue(object value, Type type)
        {
            if (value == null || value is DBNull)
                return null;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(object) || target.IsInstanceOfType(value))
                return value;
            string text = value as string;
            if (text != null && text.Length == 0 && target != typeof(string))
                return null;
            try
            {
                if (target.IsEnum)
                    return text != null ? Enum.Parse(target, text, true) : Enum.ToObject(target, value);
                if (text != null)
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(target);
                    if (converter.CanConvertFrom(typeof(string)))
                        return converter.ConvertFromString(null, CultureInfo.CurrentCulture, text);
                }
                return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
            }
            catch (Exception ex)
            {
                if (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException || ex is NotSupportedException)
                    throw new FormatException("'" + value + "' is not a valid " + target.Name + " value.", ex);
                throw;
            }
        }

        #endregion

        #region Rows and handles

        public override int RowCount
        {
            get
            {
                EnsureData();
                return _Rows.Count;
            }
        }

        public int DataRowCount
        {
            get { return RowCount; }
        }

        public bool IsDataRow(int rowHandle)
        {
            EnsureData();
            return rowHandle >= 0 && rowHandle < _Rows.Count;
        }

        public virtual bool IsGroupRow(int rowHandle)
        {
            return false;
        }

        protected bool IsGroupRowHandle(int rowHandle)
        {
            return rowHandle < 0 && rowHandle > GridControl.InvalidRowHandle + 16 && IsGroupRow(rowHandle);
        }

        public bool IsValidRowHandle(int rowHandle)
        {
            return IsDataRow(rowHandle) || IsGroupRowHandle(rowHandle);
        }

        /// <summary>
        /// The data source item of a row (a DataRowView for tables); null for group rows.
        /// </summary>
        public object GetRow(int rowHandle)
        {
            if (!IsDataRow(rowHandle))
                return null;
            return GetListItem(_Rows[rowHandle]);
        }

        public DataRow GetDataRow(int rowHandle)
        {
            DataRowView rowView = GetRow(rowHandle) as DataRowView;
            return rowView == null ? null : rowView.Row;
        }

        public object GetFocusedRow()
        {
            return GetRow(FocusedRowHandle);
        }

        public DataRow GetFocusedDataRow()
        {
            return GetDataRow(FocusedRowHandle);
        }

        /// <summary>
        /// The row handle of a data source row; the invalid handle when it is filtered out.
        /// </summary>
        public int GetRowHandle(int listSourceRowIndex)
        {
            EnsureData();
            if (listSourceRowIndex < 0 || listSourceRowIndex >= _HandleByListIndex.Length)
                return GridControl.InvalidRowHandle;
            return _HandleByListIndex[listSourceRowIndex];
        }

        /// <summary>
        /// The data source index of a row.
        /// </summary>
        public int GetDataSourceRowIndex(int rowHandle)
        {
            return IsDataRow(rowHandle) ? _Rows[rowHandle] : GridControl.InvalidRowHandle;
        }

        #endregion

        #region Focus

        [Browsable(false)]
        public virtual int FocusedRowHandle
        {
            get
            {
                EnsureData();
                return _FocusedHandle;
            }
            set { SetFocusedRowHandleCore(value, false); }
        }

        protected void SetFocusedRowHandleCore(int value, bool quiet)
        {
            EnsureData();
            if (!IsValidRowHandle(value))
                value = _Rows.Count == 0 ? GridControl.InvalidRowHandle : value < 0 && !IsGroupRowHandle(value) ? GridControl.InvalidRowHandle : Math.Min(value, _Rows.Count - 1);
            int previous = _FocusedHandle;
            _FocusedHandle = value;
            _FocusedKey = IsDataRow(value) ? GetRowKey(value) : null;
            if (previous == value)
                return;
            _SingleSelectionCleared = false;
            OnFocusedRowChangedCore(previous, value);
            if (quiet)
                return;
            FocusedRowChangedEventHandler handler = FocusedRowChanged;
            if (handler != null)
                handler(this, new FocusedRowChangedEventArgs(previous, value));
            if (!_OptionsSelection.MultiSelect)
                RaiseSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        /// <summary>
        /// The focused row changed (the grid view moves its current cell).
        /// </summary>
        protected virtual void OnFocusedRowChangedCore(int previous, int current)
        {
        }

        [Browsable(false)]
        public GridColumn FocusedColumn
        {
            get { return _FocusedColumn; }
            set
            {
                if (_FocusedColumn == value)
                    return;
                GridColumn previous = _FocusedColumn;
                _FocusedColumn = value;
                OnFocusedColumnChangedCore();
                FocusedColumnChangedEventHandler handler = FocusedColumnChanged;
                if (handler != null)
                    handler(this, new FocusedColumnChangedEventArgs(previous, value));
            }
        }

        protected virtual void OnFocusedColumnChangedCore()
        {
        }

        public void MoveFirst() { FocusedRowHandle = 0; }
        public void MoveLast() { FocusedRowHandle = RowCount - 1; }
        public void MoveNext() { MoveBy(1); }
        public void MovePrev() { MoveBy(-1); }

        public void MoveBy(int delta)
        {
            int handle = FocusedRowHandle;
            FocusedRowHandle = IsDataRow(handle) ? Math.Max(0, Math.Min(RowCount - 1, handle + delta)) : 0;
        }

        #endregion

        #region Selection

        /// <summary>
        /// The selected rows in shown order; without multi-select, the focused row.
        /// </summary>
        public int[] GetSelectedRows()
        {
            EnsureData();
            if (!_OptionsSelection.MultiSelect)
            {
                if (_SingleSelectionCleared || !IsDataRow(_FocusedHandle))
                    return new int[0];
                return new[] { _FocusedHandle };
            }
            List<int> handles = new List<int>();
            for (int handle = 0; handle < _Rows.Count; handle++)
            {
                if (_SelectedKeys.Contains(GetRowKey(handle)))
                    handles.Add(handle);
            }
            return handles.ToArray();
        }

        [Browsable(false)]
        public int SelectedRowsCount
        {
            get { return GetSelectedRows().Length; }
        }

        public bool IsRowSelected(int rowHandle)
        {
            if (!IsDataRow(rowHandle))
                return false;
            if (!_OptionsSelection.MultiSelect)
                return !_SingleSelectionCleared && rowHandle == _FocusedHandle;
            return _SelectedKeys.Contains(GetRowKey(rowHandle));
        }

        public void SelectRow(int rowHandle)
        {
            if (!IsDataRow(rowHandle))
                return;
            if (!_OptionsSelection.MultiSelect)
            {
                _SingleSelectionCleared = false;
                if (_FocusedHandle != rowHandle)
                    FocusedRowHandle = rowHandle;
                OnSelectionChangedCore();
                return;
            }
            if (_SelectedKeys.Add(GetRowKey(rowHandle)))
            {
                OnSelectionChangedCore();
                RaiseSelectionChanged(CollectionChangeAction.Add, rowHandle);
            }
        }

        public void UnselectRow(int rowHandle)
        {
            if (!IsDataRow(rowHandle))
                return;
            if (!_OptionsSelection.MultiSelect)
            {
                if (rowHandle == _FocusedHandle)
                    ClearSelection();
                return;
            }
            if (_SelectedKeys.Remove(GetRowKey(rowHandle)))
            {
                OnSelectionChangedCore();
                RaiseSelectionChanged(CollectionChangeAction.Remove, rowHandle);
            }
        }

        public void SelectRange(int startRowHandle, int endRowHandle)
        {
            int from = Math.Min(startRowHandle, endRowHandle);
            int to = Math.Max(startRowHandle, endRowHandle);
            if (!_OptionsSelection.MultiSelect)
            {
                SelectRow(to);
                return;
            }
            for (int handle = Math.Max(0, from); handle <= to && handle < RowCount; handle++)
                _SelectedKeys.Add(GetRowKey(handle));
            OnSelectionChangedCore();
            RaiseSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        public void SelectAll()
        {
            if (!_OptionsSelection.MultiSelect)
                return;
            SelectRange(0, RowCount - 1);
        }

        public void ClearSelection()
        {
            if (!_OptionsSelection.MultiSelect)
                _SingleSelectionCleared = true;
            _SelectedKeys.Clear();
            OnSelectionChangedCore();
            RaiseSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        /// <summary>
        /// Replaces the selection with these rows (used by the grid view when the user selects).
        /// </summary>
        protected void SetSelectionFromUser(IEnumerable<int> rowHandles)
        {
            _SelectedKeys.Clear();
            foreach (int handle in rowHandles)
            {
                if (IsDataRow(handle))
                    _SelectedKeys.Add(GetRowKey(handle));
            }
            _SingleSelectionCleared = false;
            RaiseSelectionChanged(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
        }

        /// <summary>
        /// The selection changed from code (the grid view redraws it).
        /// </summary>
        protected virtual void OnSelectionChangedCore()
        {
        }

        private void RaiseSelectionChanged(CollectionChangeAction action, int rowHandle)
        {
            SelectionChangedEventHandler handler = SelectionChanged;
            if (handler != null)
                handler(this, new SelectionChangedEventArgs(action, rowHandle));
        }

        #endregion

        #region Filter and sort

        /// <summary>
        /// A filter over the whole view, on top of the column filters.
        /// </summary>
        [Browsable(false)]
        public CriteriaOperator ActiveFilterCriteria
        {
            get { return _ActiveFilterCriteria; }
            set
            {
                _ActiveFilterCriteria = value;
                OnFilterChanged();
            }
        }

        public bool ActiveFilterEnabled
        {
            get { return _ActiveFilterEnabled; }
            set
            {
                _ActiveFilterEnabled = value;
                OnFilterChanged();
            }
        }

        /// <summary>
        /// The whole filter (column filters and view filter) as text; setting it replaces the
        /// column filters with the filter read from the text.
        /// </summary>
        [Browsable(false)]
        public string ActiveFilterString
        {
            get { return CriteriaOperator.ToString(GetActiveFilter()); }
            set
            {
                foreach (GridColumn column in _Columns)
                    column.SetFilterInfoCore(ColumnFilterInfo.Empty);
                ActiveFilterCriteria = CriteriaOperator.Parse(value);
            }
        }

        /// <summary>
        /// The column filters and the view filter joined with And.
        /// </summary>
        public CriteriaOperator GetActiveFilter()
        {
            List<CriteriaOperator> parts = new List<CriteriaOperator>();
            foreach (GridColumn column in _Columns)
            {
                if (!column.FilterInfo.IsEmpty)
                    parts.Add(column.FilterInfo.FilterCriteria);
            }
            if (_ActiveFilterEnabled && !ReferenceEquals(_ActiveFilterCriteria, null))
                parts.Add(_ActiveFilterCriteria);
            return CriteriaOperator.And(parts);
        }

        /// <summary>
        /// Filters a column by the text of the auto-filter row (rows whose text starts with it).
        /// </summary>
        public void SetAutoFilterValue(GridColumn column, string text)
        {
            if (column == null)
                return;
            if (string.IsNullOrEmpty(text))
            {
                column.SetFilterInfoCore(ColumnFilterInfo.Empty);
            }
            else
            {
                FunctionOperatorType type = column.OptionsFilter.AutoFilterCondition == AutoFilterCondition.Contains
                    || column.OptionsFilter.AutoFilterCondition == AutoFilterCondition.Like ? FunctionOperatorType.Contains : FunctionOperatorType.StartsWith;
                column.SetFilterInfoCore(new ColumnFilterInfo(text, new FunctionOperator(type, column.FieldName, text)));
            }
            OnFilterChanged();
        }

        public string GetAutoFilterText(GridColumn column)
        {
            return column == null ? string.Empty : column.FilterInfo.AutoFilterText ?? string.Empty;
        }

        public void ClearColumnsFilter()
        {
            foreach (GridColumn column in _Columns)
                column.SetFilterInfoCore(ColumnFilterInfo.Empty);
            _ActiveFilterCriteria = null;
            OnFilterChanged();
        }

        public void ClearSorting()
        {
            foreach (GridColumn column in _Columns)
            {
                if (column.GroupIndex < 0)
                    column.SetSortCore(ColumnSortOrder.None, -1);
            }
            OnSortChanged();
        }

        internal void OnFilterChanged()
        {
            MarkDataDirty();
            EventHandler handler = ColumnFilterChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
            LayoutChanged();
        }

        internal void OnSortChanged()
        {
            MarkDataDirty();
            EventHandler handler = EndSorting;
            if (handler != null)
                handler(this, EventArgs.Empty);
            LayoutChanged();
        }

        /// <summary>
        /// Sorts by a column; with clearOthers the other (non-group) sort columns are dropped.
        /// </summary>
        internal void SetColumnSortOrder(GridColumn column, ColumnSortOrder order, bool clearOthers)
        {
            int nextIndex = 0;
            foreach (GridColumn other in _Columns)
            {
                if (other == column)
                    continue;
                if (clearOthers && other.GroupIndex < 0)
                    other.SetSortCore(ColumnSortOrder.None, -1);
                else if (other.SortOrder != ColumnSortOrder.None)
                    nextIndex = Math.Max(nextIndex, other.SortIndex + 1);
            }
            column.SetSortCore(order, column.SortOrder != ColumnSortOrder.None && !clearOthers ? column.SortIndex : nextIndex);
            OnSortChanged();
        }

        #endregion

        #region Columns

        internal void OnColumnChanged(GridColumn column)
        {
            LayoutChanged();
        }

        internal void OnColumnAdded(GridColumn column)
        {
            if (column.Visible)
                column.SetVisibleIndexCore(NextVisibleIndex(column));
            LayoutChanged();
        }

        internal void OnColumnsChanged()
        {
            if (_FocusedColumn != null && !_Columns.Contains(_FocusedColumn))
                _FocusedColumn = null;
            MarkDataDirty();
            LayoutChanged();
        }

        internal void OnColumnVisibleChanged(GridColumn column)
        {
            column.SetVisibleIndexCore(column.Visible ? NextVisibleIndex(column) : -1);
            RenumberVisibleColumns();
            LayoutChanged();
        }

        private int NextVisibleIndex(GridColumn except)
        {
            int next = 0;
            foreach (GridColumn other in _Columns)
            {
                if (other != except && other.Visible)
                    next = Math.Max(next, other.VisibleIndex + 1);
            }
            return next;
        }

        internal void SetColumnVisibleIndex(GridColumn column, int index)
        {
            if (index < 0)
            {
                column.SetVisibleIndexCore(-1);
                RenumberVisibleColumns();
                LayoutChanged();
                return;
            }
            List<GridColumn> visible = GetVisibleColumns();
            visible.Remove(column);
            visible.Insert(Math.Min(index, visible.Count), column);
            for (int i = 0; i < visible.Count; i++)
                visible[i].SetVisibleIndexCore(i);
            LayoutChanged();
        }

        private void RenumberVisibleColumns()
        {
            List<GridColumn> visible = GetVisibleColumns();
            for (int i = 0; i < visible.Count; i++)
                visible[i].SetVisibleIndexCore(i);
        }

        /// <summary>
        /// The visible columns in their shown order.
        /// </summary>
        public List<GridColumn> GetVisibleColumns()
        {
            List<GridColumn> visible = new List<GridColumn>();
            foreach (GridColumn column in _Columns)
            {
                if (column.Visible)
                    visible.Add(column);
            }
            visible.Sort((a, b) => a.VisibleIndex == b.VisibleIndex ? _Columns.IndexOf(a).CompareTo(_Columns.IndexOf(b)) : a.VisibleIndex.CompareTo(b.VisibleIndex));
            return visible;
        }

        public GridColumn GetVisibleColumn(int visibleIndex)
        {
            List<GridColumn> visible = GetVisibleColumns();
            return visibleIndex >= 0 && visibleIndex < visible.Count ? visible[visibleIndex] : null;
        }

        internal virtual void SetColumnGroupIndex(GridColumn column, int index)
        {
            column.SetGroupIndexCore(index);
        }

        internal void OnOptionsChanged()
        {
            LayoutChanged();
        }

        internal virtual void BestFitColumn(GridColumn column)
        {
        }

        #endregion

        #region Editing

        /// <summary>
        /// The editor open in the focused cell, or null.
        /// </summary>
        [Browsable(false)]
        public virtual BaseEdit ActiveEditor
        {
            get { return null; }
        }

        [Browsable(false)]
        public bool IsEditing
        {
            get { return ActiveEditor != null; }
        }

        public virtual void ShowEditor()
        {
        }

        /// <summary>
        /// Closes the cell editor without saving its value.
        /// </summary>
        public virtual void HideEditor()
        {
        }

        /// <summary>
        /// Saves the cell editor's value (if it is valid and changed) and closes it.
        /// </summary>
        public virtual void CloseEditor()
        {
        }

        /// <summary>
        /// Saves the cell editor's value and keeps it open.
        /// </summary>
        public virtual bool PostEditor()
        {
            return true;
        }

        public virtual bool UpdateCurrentRow()
        {
            return PostEditor();
        }

        protected void RaiseShownEditor()
        {
            EventHandler handler = ShownEditor;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected void RaiseHiddenEditor()
        {
            EventHandler handler = HiddenEditor;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        #region Layout

        public void SaveLayoutToXml(string xmlFile)
        {
            using (FileStream stream = File.Create(xmlFile))
                SaveLayoutToStream(stream);
        }

        public void RestoreLayoutFromXml(string xmlFile)
        {
            using (FileStream stream = File.OpenRead(xmlFile))
                RestoreLayoutFromStream(stream);
        }

        /// <summary>
        /// Writes the columns' order, widths, visibility, sorting and grouping as XML.
        /// </summary>
        public virtual void SaveLayoutToStream(Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartElement("GridLayout");
                writer.WriteAttributeString("view", Name);
                WriteViewOptions(writer);
                foreach (GridColumn column in _Columns)
                {
                    writer.WriteStartElement("Column");
                    writer.WriteAttributeString("FieldName", column.FieldName);
                    writer.WriteAttributeString("Visible", XmlConvert.ToString(column.Visible));
                    writer.WriteAttributeString("VisibleIndex", XmlConvert.ToString(column.VisibleIndex));
                    writer.WriteAttributeString("Width", XmlConvert.ToString(column.Width));
                    writer.WriteAttributeString("SortOrder", column.SortOrder.ToString());
                    writer.WriteAttributeString("SortIndex", XmlConvert.ToString(column.SortIndex));
                    writer.WriteAttributeString("GroupIndex", XmlConvert.ToString(column.GroupIndex));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        public virtual void RestoreLayoutFromStream(Stream stream)
        {
            XmlDocument document = new XmlDocument();
            document.Load(stream);
            XmlElement root = document.DocumentElement;
            if (root == null)
                return;
            BeginUpdate();
            try
            {
                ReadViewOptions(root);
                List<KeyValuePair<GridColumn, int>> order = new List<KeyValuePair<GridColumn, int>>();
                foreach (XmlElement element in root.GetElementsByTagName("Column"))
                {
                    GridColumn column = _Columns.ColumnByFieldName(element.GetAttribute("FieldName"));
                    if (column == null)
                        continue;
                    column.SetWidthCore(XmlConvert.ToInt32(element.GetAttribute("Width")));
                    ColumnSortOrder sortOrder = (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), element.GetAttribute("SortOrder"));
                    column.SetSortCore(sortOrder, XmlConvert.ToInt32(element.GetAttribute("SortIndex")));
                    column.SetGroupIndexCore(XmlConvert.ToInt32(element.GetAttribute("GroupIndex")));
                    bool visible = XmlConvert.ToBoolean(element.GetAttribute("Visible"));
                    column.SetVisibleIndexCore(visible ? XmlConvert.ToInt32(element.GetAttribute("VisibleIndex")) : -1);
                }
                RenumberVisibleColumns();
                MarkDataDirty();
            }
            finally
            {
                EndUpdate();
            }
            LayoutChanged();
        }

        protected virtual void WriteViewOptions(XmlWriter writer)
        {
        }

        protected virtual void ReadViewOptions(XmlElement root)
        {
        }

        #endregion

        #region Export

        /// <summary>
        /// The visible columns and the shown data rows as texts.
        /// </summary>
        public override TableData CreateExportData()
        {
            TableData table = new TableData();
            table.Title = GridControl == null ? Name : GridControl.FindForm() == null ? Name : GridControl.FindForm().Text;
            List<GridColumn> columns = GetVisibleColumns();
            foreach (GridColumn column in columns)
            {
                HorizontalAlignment alignment = column.AppearanceCell.TextOptions.GetHorizontalAlignment(
                    FormatIsNumberType(GetColumnType(column)) ? HorizontalAlignment.Right : HorizontalAlignment.Left);
                table.AddColumn(column.GetCaption(), column.Width, alignment);
            }
            AddExportRows(table, columns);
            return table;
        }

        protected virtual void AddExportRows(TableData table, List<GridColumn> columns)
        {
            for (int handle = 0; handle < RowCount; handle++)
                table.Rows.Add(new TableRow(GetExportCells(handle, columns)));
        }

        protected string[] GetExportCells(int rowHandle, List<GridColumn> columns)
        {
            string[] cells = new string[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                GridColumn column = columns[i];
                if (column.ColumnEdit is RepositoryItemCheckEdit || GetColumnType(column) == typeof(bool) || GetColumnType(column) == typeof(bool?))
                {
                    object value = GetRowCellValue(rowHandle, column);
                    RepositoryItemCheckEdit check = column.ColumnEdit as RepositoryItemCheckEdit;
                    CheckState state = check != null ? check.GetCheckState(value) : value is bool && (bool)value ? CheckState.Checked : CheckState.Unchecked;
                    cells[i] = state == CheckState.Checked ? "True" : state == CheckState.Unchecked ? "False" : string.Empty;
                }
                else
                {
                    cells[i] = GetRowCellDisplayText(rowHandle, column);
                }
            }
            return cells;
        }

        internal static bool FormatIsNumberType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(decimal)
                || type == typeof(double) || type == typeof(float) || type == typeof(byte);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && _BindingList != null)
            {
                _BindingList.ListChanged -= OnListChanged;
                _BindingList = null;
            }
            base.Dispose(disposing);
        }
    }
}
