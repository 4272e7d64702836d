// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Columns of the tree list; the tree list hands each visible column on to a
// System.Windows.Forms.DataGridView column.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        private readonly TreeListColumn _Column;
        private bool _ReadOnly;
        private bool _AllowEdit = true;

        internal TreeListOptionsColumn(TreeListColumn column)
        {
            _Column = column;
            AllowSort = true;
            AllowSize = true;
            AllowMove = true;
            ShowInCustomizationForm = true;
        }

        public bool ReadOnly { get { return _ReadOnly; } set { _ReadOnly = value; _Column.Changed(); } }
        public bool AllowEdit { get { return _AllowEdit; } set { _AllowEdit = value; _Column.Changed(); } }
        public bool AllowSort { get; set; }
        public bool AllowSize { get; set; }
        public bool AllowMove { get; set; }
        public bool FixedWidth { get; set; }

        /// <summary>
        /// Whether a hidden column may be shown again by the user (kept for the column chooser).
        /// </summary>
        public bool ShowInCustomizationForm { get; set; }
    }

    /// <summary>
    /// A column of a tree list: the field it shows, caption, width, position and format.
    /// </summary>
    public class TreeListColumn
    {
        private string _FieldName = string.Empty;
        private string _Caption = string.Empty;
        private string _Name = string.Empty;
        private int _Width = 75;
        private int _VisibleIndex = -1;
        private ColumnSortOrder _SortOrder = ColumnSortOrder.None;
        private RepositoryItem _ColumnEdit;
        private readonly FormatInfo _Format = new FormatInfo();
        private readonly TreeListOptionsColumn _OptionsColumn;
        private readonly AppearanceObjectEx _AppearanceCell = new AppearanceObjectEx();
        private readonly AppearanceObjectEx _AppearanceHeader = new AppearanceObjectEx();

        public TreeListColumn()
        {
            _OptionsColumn = new TreeListOptionsColumn(this);
            _Format.Changed += delegate { Changed(); };
            _AppearanceCell.Changed += delegate { Changed(); };
            _AppearanceHeader.Changed += delegate { Changed(); };
        }

        internal TreeList TreeList { get; set; }

        internal void Changed()
        {
            if (TreeList != null)
                TreeList.OnColumnsChanged();
        }

        public string FieldName { get { return _FieldName; } set { _FieldName = value ?? string.Empty; Changed(); } }
        public string Name { get { return string.IsNullOrEmpty(_Name) ? "col" + _FieldName : _Name; } set { _Name = value ?? string.Empty; } }
        public string Caption { get { return _Caption; } set { _Caption = value ?? string.Empty; Changed(); } }
        public int Width { get { return _Width; } set { _Width = Math.Max(10, value); Changed(); } }
        public FormatInfo Format { get { return _Format; } }
        public TreeListOptionsColumn OptionsColumn { get { return _OptionsColumn; } }
        public AppearanceObjectEx AppearanceCell { get { return _AppearanceCell; } }
        public AppearanceObjectEx AppearanceHeader { get { return _AppearanceHeader; } }
        public object Tag { get; set; }

        public RepositoryItem ColumnEdit { get { return _ColumnEdit; } set { _ColumnEdit = value; Changed(); } }

        internal void SetWidthCore(int width)
        {
            _Width = Math.Max(10, width);
        }

        /// <summary>
        /// The position among the visible columns; -1 hides the column.
        /// </summary>
        public int VisibleIndex
        {
            get { return _VisibleIndex; }
            set
            {
                if (TreeList != null)
                    TreeList.SetColumnVisibleIndex(this, value);
                else
                    _VisibleIndex = value;
            }
        }

        internal void SetVisibleIndexCore(int index)
        {
            _VisibleIndex = index;
        }

        public bool Visible
        {
            get { return _VisibleIndex >= 0; }
            set
            {
                if (value == Visible)
                    return;
                VisibleIndex = value ? int.MaxValue : -1;
            }
        }

        public ColumnSortOrder SortOrder
        {
            get { return _SortOrder; }
            set { _SortOrder = value; Changed(); }
        }

        /// <summary>
        /// The position in the tree list's Columns collection.
        /// </summary>
        public int AbsoluteIndex
        {
            get { return TreeList == null ? -1 : TreeList.Columns.IndexOf(this); }
        }

        public string GetCaption()
        {
            return string.IsNullOrEmpty(_Caption) ? _FieldName : _Caption;
        }

        /// <summary>
        /// The text a value shows in this column (through the column's format).
        /// </summary>
        public string GetDisplayText(object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            if (_ColumnEdit != null)
                return _ColumnEdit.GetDisplayText(_Format.IsEmpty ? _ColumnEdit.DisplayFormat : _Format, value);
            return _Format.IsEmpty ? Convert.ToString(value) : _Format.GetDisplayText(value);
        }

        public void BestFit()
        {
            if (TreeList != null)
                TreeList.BestFitColumn(this);
        }

        public override string ToString()
        {
            return GetCaption();
        }
    }

    public class TreeListColumnCollection : IEnumerable<TreeListColumn>, IEnumerable
    {
        private readonly List<TreeListColumn> _Columns = new List<TreeListColumn>();
        private readonly TreeList _TreeList;

        public TreeListColumnCollection(TreeList treeList)
        {
            _TreeList = treeList;
        }

        public int Count { get { return _Columns.Count; } }

        public TreeListColumn this[int index] { get { return _Columns[index]; } }

        /// <summary>
        /// The column with this field name (or name), or null.
        /// </summary>
        public TreeListColumn this[string fieldName]
        {
            get { return ColumnByFieldName(fieldName) ?? _Columns.Find(c => c.Name == fieldName); }
        }

        public TreeListColumn ColumnByFieldName(string fieldName)
        {
            return _Columns.Find(c => c.FieldName == fieldName);
        }

        /// <summary>
        /// Adds a hidden column for the field.
        /// </summary>
        public TreeListColumn AddField(string fieldName)
        {
            TreeListColumn column = new TreeListColumn();
            column.FieldName = fieldName;
            Add(column);
            return column;
        }

        public TreeListColumn AddVisible(string fieldName)
        {
            TreeListColumn column = AddField(fieldName);
            column.Visible = true;
            return column;
        }

        public TreeListColumn Add()
        {
            TreeListColumn column = new TreeListColumn();
            Add(column);
            return column;
        }

        public int Add(TreeListColumn column)
        {
            _Columns.Add(column);
            column.TreeList = _TreeList;
            if (column.VisibleIndex >= 0 && _TreeList != null)
                _TreeList.SetColumnVisibleIndex(column, column.VisibleIndex);
            else if (_TreeList != null)
                _TreeList.OnColumnsChanged();
            return _Columns.Count - 1;
        }

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns)
                Add(column);
        }

        public void Remove(TreeListColumn column)
        {
            if (_Columns.Remove(column))
            {
                column.TreeList = null;
                if (_TreeList != null)
                    _TreeList.OnColumnsChanged();
            }
        }

        public void Clear()
        {
            foreach (TreeListColumn column in _Columns)
                column.TreeList = null;
            _Columns.Clear();
            if (_TreeList != null)
                _TreeList.OnColumnsChanged();
        }

        public int IndexOf(TreeListColumn column)
        {
            return _Columns.IndexOf(column);
        }

        public IEnumerator<TreeListColumn> GetEnumerator()
        {
            return _Columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Columns.GetEnumerator();
        }
    }
}
