// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Grid columns describe what the view shows; the view hands each visible column on
// to a System.Windows.Forms.DataGridView column.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// What the user may do with a column.
    /// </summary>
    public class OptionsColumn
    {
        private readonly GridColumn _Owner;
        private bool _AllowEdit = true;
        private bool _AllowFocus = true;
        private bool _AllowSize = true;
        private bool _AllowMove = true;
        private bool _AllowGroup = true;
        private DefaultBoolean _AllowSort = DefaultBoolean.Default;
        private bool _FixedWidth;
        private bool _ShowCaption = true;
        private bool _ReadOnly;
        private bool _ShowInCustomizationForm = true;

        internal OptionsColumn(GridColumn owner)
        {
            _Owner = owner;
        }

        public bool AllowEdit { get { return _AllowEdit; } set { _AllowEdit = value; _Owner.Changed(); } }
        public bool AllowFocus { get { return _AllowFocus; } set { _AllowFocus = value; _Owner.Changed(); } }
        public bool AllowSize { get { return _AllowSize; } set { _AllowSize = value; _Owner.Changed(); } }
        public bool AllowMove { get { return _AllowMove; } set { _AllowMove = value; _Owner.Changed(); } }
        public bool AllowGroup { get { return _AllowGroup; } set { _AllowGroup = value; _Owner.Changed(); } }
        public DefaultBoolean AllowSort { get { return _AllowSort; } set { _AllowSort = value; _Owner.Changed(); } }
        public bool FixedWidth { get { return _FixedWidth; } set { _FixedWidth = value; _Owner.Changed(); } }
        public bool ShowCaption { get { return _ShowCaption; } set { _ShowCaption = value; _Owner.Changed(); } }
        public bool ReadOnly { get { return _ReadOnly; } set { _ReadOnly = value; _Owner.Changed(); } }
        public bool ShowInCustomizationForm { get { return _ShowInCustomizationForm; } set { _ShowInCustomizationForm = value; } }
    }

    public enum AutoFilterCondition
    {
        Default,
        Like,
        Equals,
        Contains,
        BeginsWith
    }

    /// <summary>
    /// Filtering options of a column (the auto-filter row).
    /// </summary>
    public class OptionsColumnFilter
    {
        private readonly GridColumn _Owner;
        private bool _AllowFilter = true;
        private bool _AllowAutoFilter = true;
        private AutoFilterCondition _AutoFilterCondition = AutoFilterCondition.Default;

        internal OptionsColumnFilter(GridColumn owner)
        {
            _Owner = owner;
        }

        public bool AllowFilter { get { return _AllowFilter; } set { _AllowFilter = value; _Owner.Changed(); } }
        public bool AllowAutoFilter { get { return _AllowAutoFilter; } set { _AllowAutoFilter = value; _Owner.Changed(); } }
        public AutoFilterCondition AutoFilterCondition { get { return _AutoFilterCondition; } set { _AutoFilterCondition = value; _Owner.Changed(); } }
    }

    /// <summary>
    /// The filter set on a column (by the auto-filter row or from code).
    /// </summary>
    public class ColumnFilterInfo
    {
        public ColumnFilterInfo()
        {
        }

        public ColumnFilterInfo(CriteriaOperator criteria)
        {
            FilterCriteria = criteria;
        }

        public ColumnFilterInfo(string autoFilterText, CriteriaOperator criteria) : this(criteria)
        {
            AutoFilterText = autoFilterText;
        }

        public CriteriaOperator FilterCriteria { get; private set; }

        /// <summary>
        /// The text typed in the auto-filter row for the column.
        /// </summary>
        public string AutoFilterText { get; private set; }

        public bool IsEmpty { get { return ReferenceEquals(FilterCriteria, null); } }

        public string FilterString { get { return CriteriaOperator.ToString(FilterCriteria); } }

        public static readonly ColumnFilterInfo Empty = new ColumnFilterInfo();
    }

    /// <summary>
    /// A column of a grid view: the field it shows, caption, width, visibility, sort and group state,
    /// the editor used in its cells and their format.
    /// </summary>
    public class GridColumn : Component
    {
        private string _FieldName = string.Empty;
        private string _Name = string.Empty;
        private string _Caption = string.Empty;
        private bool _Visible;
        private int _VisibleIndex = -1;
        private int _Width = 75;
        private int _MinWidth = 20;
        private RepositoryItem _ColumnEdit;
        private readonly FormatInfo _DisplayFormat = new FormatInfo();
        private readonly OptionsColumn _OptionsColumn;
        private readonly OptionsColumnFilter _OptionsFilter;
        private readonly AppearanceObjectEx _AppearanceCell = new AppearanceObjectEx();
        private readonly AppearanceObjectEx _AppearanceHeader = new AppearanceObjectEx();
        private int _ImageIndex = -1;
        private StringAlignment _ImageAlignment = StringAlignment.Near;
        private string _ToolTip = string.Empty;
        private ColumnSortOrder _SortOrder = ColumnSortOrder.None;
        private int _SortIndex = -1;
        private int _GroupIndex = -1;
        private ColumnFilterInfo _FilterInfo = ColumnFilterInfo.Empty;
        private UnboundColumnType _UnboundType = UnboundColumnType.Bound;
        private object _Tag;
        private ColumnView _View;

        public GridColumn()
        {
            _OptionsColumn = new OptionsColumn(this);
            _OptionsFilter = new OptionsColumnFilter(this);
            _DisplayFormat.Changed += delegate { Changed(); };
            _AppearanceCell.Changed += delegate { Changed(); };
            _AppearanceHeader.Changed += delegate { Changed(); };
        }

        /// <summary>
        /// The view that owns the column.
        /// </summary>
        [Browsable(false)]
        public ColumnView View { get { return _View; } }

        internal void SetView(ColumnView view)
        {
            _View = view;
        }

        internal void Changed()
        {
            if (_View != null)
                _View.OnColumnChanged(this);
        }

        public string FieldName
        {
            get { return _FieldName; }
            set { _FieldName = value ?? string.Empty; Changed(); }
        }

        public string Name
        {
            get { return string.IsNullOrEmpty(_Name) ? "col" + _FieldName : _Name; }
            set { _Name = value ?? string.Empty; }
        }

        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value ?? string.Empty; Changed(); }
        }

        /// <summary>
        /// The header text: the caption, or the field name split at capitals.
        /// </summary>
        public string GetCaption()
        {
            if (!string.IsNullOrEmpty(_Caption))
                return _Caption;
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            for (int i = 0; i < _FieldName.Length; i++)
            {
                char c = _FieldName[i];
                if (i > 0 && char.IsUpper(c) && !char.IsUpper(_FieldName[i - 1]))
                    text.Append(' ');
                text.Append(c);
            }
            return text.ToString();
        }

        public bool Visible
        {
            get { return _Visible; }
            set
            {
                if (_Visible == value)
                    return;
                _Visible = value;
                if (_View != null)
                    _View.OnColumnVisibleChanged(this);
                else
                    _VisibleIndex = value ? 0 : -1;
            }
        }

        /// <summary>
        /// The position among the visible columns; -1 hides the column.
        /// </summary>
        public int VisibleIndex
        {
            get { return _Visible ? _VisibleIndex : -1; }
            set
            {
                if (_View != null)
                    _View.SetColumnVisibleIndex(this, value);
                else
                {
                    _VisibleIndex = value;
                    _Visible = value >= 0;
                }
            }
        }

        internal void SetVisibleIndexCore(int index)
        {
            _VisibleIndex = index;
            _Visible = index >= 0;
        }

        public int Width
        {
            get { return _Width; }
            set { _Width = Math.Max(_MinWidth, value); Changed(); }
        }

        internal void SetWidthCore(int width)
        {
            _Width = Math.Max(_MinWidth, width);
        }

        public int MinWidth
        {
            get { return _MinWidth; }
            set { _MinWidth = Math.Max(1, value); Changed(); }
        }

        /// <summary>
        /// The editor used to show and edit the cells; null for plain text.
        /// </summary>
        public RepositoryItem ColumnEdit
        {
            get { return _ColumnEdit; }
            set
            {
                if (_ColumnEdit != null)
                    _ColumnEdit.PropertiesChanged -= OnColumnEditChanged;
                _ColumnEdit = value;
                if (_ColumnEdit != null)
                    _ColumnEdit.PropertiesChanged += OnColumnEditChanged;
                Changed();
            }
        }

        private void OnColumnEditChanged(object sender, EventArgs e)
        {
            Changed();
        }

        public FormatInfo DisplayFormat { get { return _DisplayFormat; } }
        public OptionsColumn OptionsColumn { get { return _OptionsColumn; } }
        public OptionsColumnFilter OptionsFilter { get { return _OptionsFilter; } }
        public AppearanceObjectEx AppearanceCell { get { return _AppearanceCell; } }
        public AppearanceObjectEx AppearanceHeader { get { return _AppearanceHeader; } }

        /// <summary>
        /// Index of the header image in the view's Images.
        /// </summary>
        public int ImageIndex { get { return _ImageIndex; } set { _ImageIndex = value; Changed(); } }

        public StringAlignment ImageAlignment { get { return _ImageAlignment; } set { _ImageAlignment = value; Changed(); } }

        public string ToolTip { get { return _ToolTip; } set { _ToolTip = value ?? string.Empty; Changed(); } }

        public ColumnSortOrder SortOrder
        {
            get { return _SortOrder; }
            set
            {
                if (_SortOrder == value)
                    return;
                if (_View != null)
                    _View.SetColumnSortOrder(this, value, false);
                else
                    _SortOrder = value;
            }
        }

        public int SortIndex
        {
            get { return _SortOrder == ColumnSortOrder.None ? -1 : _SortIndex; }
            set
            {
                _SortIndex = value;
                if (value < 0)
                    _SortOrder = ColumnSortOrder.None;
                else if (_SortOrder == ColumnSortOrder.None)
                    _SortOrder = ColumnSortOrder.Ascending;
                if (_View != null)
                    _View.OnSortChanged();
            }
        }

        internal void SetSortCore(ColumnSortOrder order, int index)
        {
            _SortOrder = order;
            _SortIndex = order == ColumnSortOrder.None ? -1 : index;
        }

        /// <summary>
        /// The grouping level; -1 when the view is not grouped by this column.
        /// </summary>
        public int GroupIndex
        {
            get { return _GroupIndex; }
            set
            {
                if (_View != null)
                    _View.SetColumnGroupIndex(this, value);
                else
                    _GroupIndex = value;
            }
        }

        internal void SetGroupIndexCore(int index)
        {
            _GroupIndex = index;
        }

        public ColumnFilterInfo FilterInfo
        {
            get { return _FilterInfo; }
            set
            {
                _FilterInfo = value ?? ColumnFilterInfo.Empty;
                if (_View != null)
                    _View.OnFilterChanged();
            }
        }

        internal void SetFilterInfoCore(ColumnFilterInfo info)
        {
            _FilterInfo = info ?? ColumnFilterInfo.Empty;
        }

        /// <summary>
        /// Bound columns show a field of the data source; unbound ones hold values set from code.
        /// </summary>
        public UnboundColumnType UnboundType { get { return _UnboundType; } set { _UnboundType = value; Changed(); } }

        public object Tag { get { return _Tag; } set { _Tag = value; } }

        /// <summary>
        /// The position in the view's Columns collection.
        /// </summary>
        public int AbsoluteIndex
        {
            get { return _View == null ? -1 : _View.Columns.IndexOf(this); }
        }

        public void BestFit()
        {
            if (_View != null)
                _View.BestFitColumn(this);
        }

        public override string ToString()
        {
            return GetCaption();
        }
    }

    /// <summary>
    /// The columns of a view, by position, field name or name.
    /// </summary>
    public class GridColumnCollection : IEnumerable<GridColumn>, IEnumerable
    {
        private readonly List<GridColumn> _Columns = new List<GridColumn>();
        private readonly ColumnView _View;

        public GridColumnCollection(ColumnView view)
        {
            _View = view;
        }

        public int Count { get { return _Columns.Count; } }

        public GridColumn this[int index] { get { return _Columns[index]; } }

        /// <summary>
        /// The column with this field name (or name); null when there is none.
        /// </summary>
        public GridColumn this[string fieldName]
        {
            get { return ColumnByFieldName(fieldName) ?? ColumnByName(fieldName); }
        }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            return _Columns.Find(c => string.Equals(c.FieldName, fieldName, StringComparison.Ordinal));
        }

        public GridColumn ColumnByName(string name)
        {
            return _Columns.Find(c => string.Equals(c.Name, name, StringComparison.Ordinal));
        }

        /// <summary>
        /// Adds a hidden column for the field and returns it.
        /// </summary>
        public GridColumn AddField(string fieldName)
        {
            GridColumn column = new GridColumn();
            column.FieldName = fieldName;
            Add(column);
            return column;
        }

        /// <summary>
        /// Adds a visible column for the field and returns it.
        /// </summary>
        public GridColumn AddVisible(string fieldName)
        {
            GridColumn column = AddField(fieldName);
            column.Visible = true;
            return column;
        }

        public GridColumn AddVisible(string fieldName, string caption)
        {
            GridColumn column = AddVisible(fieldName);
            column.Caption = caption;
            return column;
        }

        public int Add(GridColumn column)
        {
            if (column == null)
                return -1;
            _Columns.Add(column);
            column.SetView(_View);
            if (_View != null)
                _View.OnColumnAdded(column);
            return _Columns.Count - 1;
        }

        public void AddRange(GridColumn[] columns)
        {
            if (columns == null)
                return;
            foreach (GridColumn column in columns)
                Add(column);
        }

        public void Remove(GridColumn column)
        {
            if (!_Columns.Remove(column))
                return;
            column.SetView(null);
            if (_View != null)
                _View.OnColumnsChanged();
        }

        public void RemoveAt(int index)
        {
            Remove(_Columns[index]);
        }

        public void Clear()
        {
            foreach (GridColumn column in _Columns)
                column.SetView(null);
            _Columns.Clear();
            if (_View != null)
                _View.OnColumnsChanged();
        }

        public int IndexOf(GridColumn column)
        {
            return _Columns.IndexOf(column);
        }

        public bool Contains(GridColumn column)
        {
            return _Columns.Contains(column);
        }

        public IEnumerator<GridColumn> GetEnumerator()
        {
            return _Columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Columns.GetEnumerator();
        }
    }
}
