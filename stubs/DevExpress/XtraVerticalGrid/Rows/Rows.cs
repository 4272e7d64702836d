// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Rows of the vertical grid: each editor row has a caption, a value and the
// repository item that shows and edits the value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraVerticalGrid.Rows
{
    /// <summary>
    /// The settings and value of a row.
    /// </summary>
    public class RowProperties
    {
        private readonly BaseRow _Row;
        private string _Caption = string.Empty;
        private string _FieldName = string.Empty;
        private object _Value;
        private RepositoryItem _RowEdit;
        private bool _ReadOnly;
        private readonly FormatInfo _Format = new FormatInfo();

        internal RowProperties(BaseRow row)
        {
            _Row = row;
            AllowEdit = true;
            ImageIndex = -1;
            _Format.Changed += delegate { _Row.OnChanged(); };
        }

        public BaseRow Row { get { return _Row; } }

        public string Caption { get { return _Caption; } set { _Caption = value ?? string.Empty; _Row.OnChanged(); } }
        public string FieldName { get { return _FieldName; } set { _FieldName = value ?? string.Empty; } }

        /// <summary>
        /// The row's value; setting it raises the grid's CellValueChanged.
        /// </summary>
        public object Value
        {
            get { return _Value; }
            set
            {
                object newValue = value is DBNull ? null : value;
                if (Equals(_Value, newValue))
                    return;
                _Value = newValue;
                _Row.OnValueChanged();
            }
        }

        /// <summary>
        /// The editor that shows and edits the value; a text editor when null.
        /// </summary>
        public RepositoryItem RowEdit { get { return _RowEdit; } set { _RowEdit = value; _Row.OnChanged(); } }

        public bool ReadOnly { get { return _ReadOnly; } set { _ReadOnly = value; _Row.OnChanged(); } }
        public bool AllowEdit { get; set; }
        public FormatInfo Format { get { return _Format; } }
        public int ImageIndex { get; set; }
        public string ToolTip { get; set; }

        public string GetCaption()
        {
            return string.IsNullOrEmpty(_Caption) ? _FieldName : _Caption;
        }
    }

    /// <summary>
    /// A row of the vertical grid (a component, so it can be handed around as one).
    /// </summary>
    public abstract class BaseRow : Component
    {
        private readonly RowProperties _Properties;
        private readonly VGridRows _ChildRows;
        private string _Name = string.Empty;
        private int _Height = -1;
        private bool _Visible = true;
        private bool _Expanded = true;

        protected BaseRow()
        {
            _Properties = new RowProperties(this);
            _ChildRows = new VGridRows(this);
        }

        public RowProperties Properties { get { return _Properties; } }
        public VGridRows ChildRows { get { return _ChildRows; } }
        public string Name { get { return _Name; } set { _Name = value ?? string.Empty; } }
        public object Tag { get; set; }

        /// <summary>
        /// The row height in pixels; -1 for the editor's natural height.
        /// </summary>
        public int Height { get { return _Height; } set { _Height = value; OnChanged(); } }

        public bool Visible { get { return _Visible; } set { _Visible = value; OnChanged(); } }
        public bool Expanded { get { return _Expanded; } set { _Expanded = value; OnChanged(); } }

        public bool HasChildren { get { return _ChildRows.Count > 0; } }

        [Browsable(false)]
        public BaseRow ParentRow { get; internal set; }

        [Browsable(false)]
        public VGridControlBase Grid { get; internal set; }

        /// <summary>
        /// The position among the rows of the parent (or of the grid).
        /// </summary>
        public int Index
        {
            get
            {
                if (ParentRow != null)
                    return ParentRow.ChildRows.IndexOf(this);
                return Grid == null ? -1 : Grid.Rows.IndexOf(this);
            }
        }

        public int Level
        {
            get { return ParentRow == null ? 0 : ParentRow.Level + 1; }
        }

        internal virtual bool IsCategory
        {
            get { return false; }
        }

        internal void OnChanged()
        {
            if (Grid != null)
                Grid.OnRowsChanged();
        }

        internal void OnValueChanged()
        {
            if (Grid != null)
                Grid.OnRowValueChanged(this);
        }

        internal void SetGrid(VGridControlBase grid)
        {
            Grid = grid;
            foreach (BaseRow child in _ChildRows)
                child.SetGrid(grid);
        }
    }

    public class EditorRow : BaseRow
    {
        public EditorRow()
        {
        }

        public EditorRow(string fieldName)
        {
            Properties.FieldName = fieldName;
        }
    }

    /// <summary>
    /// A caption band that groups the rows below it.
    /// </summary>
    public class CategoryRow : BaseRow
    {
        public CategoryRow()
        {
        }

        public CategoryRow(string caption)
        {
            Properties.Caption = caption;
        }

        internal override bool IsCategory
        {
            get { return true; }
        }
    }

    public class VGridRows : IEnumerable<BaseRow>, IEnumerable
    {
        private readonly List<BaseRow> _Rows = new List<BaseRow>();
        private readonly BaseRow _Owner;
        private readonly VGridControlBase _Grid;

        internal VGridRows(BaseRow owner)
        {
            _Owner = owner;
        }

        internal VGridRows(VGridControlBase grid)
        {
            _Grid = grid;
        }

        public int Count { get { return _Rows.Count; } }
        public BaseRow this[int index] { get { return _Rows[index]; } }

        public BaseRow this[string name]
        {
            get { return _Rows.Find(r => r.Name == name); }
        }

        private VGridControlBase Grid
        {
            get { return _Grid ?? (_Owner == null ? null : _Owner.Grid); }
        }

        public int Add(BaseRow row)
        {
            Insert(_Rows.Count, row);
            return _Rows.Count - 1;
        }

        public void AddRange(BaseRow[] rows)
        {
            if (rows == null)
                return;
            foreach (BaseRow row in rows)
                Attach(row, _Rows.Count);
            if (Grid != null)
                Grid.OnRowsChanged();
        }

        public void Insert(int index, BaseRow row)
        {
            Attach(row, index);
            if (Grid != null)
                Grid.OnRowsChanged();
        }

        private void Attach(BaseRow row, int index)
        {
            if (row == null)
                return;
            _Rows.Insert(Math.Min(Math.Max(0, index), _Rows.Count), row);
            row.ParentRow = _Owner;
            row.SetGrid(Grid);
        }

        public void Remove(BaseRow row)
        {
            if (!_Rows.Remove(row))
                return;
            row.ParentRow = null;
            VGridControlBase grid = Grid;
            row.SetGrid(null);
            if (grid != null)
                grid.OnRowsChanged();
        }

        public void Clear()
        {
            foreach (BaseRow row in _Rows)
            {
                row.ParentRow = null;
                row.SetGrid(null);
            }
            _Rows.Clear();
            if (Grid != null)
                Grid.OnRowsChanged();
        }

        public int IndexOf(BaseRow row)
        {
            return _Rows.IndexOf(row);
        }

        /// <summary>
        /// The first row (searching child rows too) with this field name, or null.
        /// </summary>
        public BaseRow GetRowByFieldName(string fieldName)
        {
            foreach (BaseRow row in _Rows)
            {
                if (row.Properties.FieldName == fieldName)
                    return row;
                BaseRow child = row.ChildRows.GetRowByFieldName(fieldName);
                if (child != null)
                    return child;
            }
            return null;
        }

        public IEnumerator<BaseRow> GetEnumerator()
        {
            return _Rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Rows.GetEnumerator();
        }
    }
}
