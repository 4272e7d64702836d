// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Event arguments of the grid views (which show their rows in a
// System.Windows.Forms.DataGridView).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }

    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn)
        {
            PrevFocusedColumn = prevFocusedColumn;
            FocusedColumn = focusedColumn;
        }

        public GridColumn PrevFocusedColumn { get; private set; }
        public GridColumn FocusedColumn { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>
    /// The selection changed: Action tells whether a row was added, removed or the whole selection
    /// refreshed (ControllerRow is then the invalid handle).
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow)
        {
            Action = action;
            ControllerRow = controllerRow;
        }

        public CollectionChangeAction Action { get; private set; }
        public int ControllerRow { get; private set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(int rowHandle, GridColumn column, object value, string displayText)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
            DisplayText = displayText;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }

    public enum GridMultiSelectMode
    {
        RowSelect,
        CellSelect,
        CheckBoxRowSelect
    }

    /// <summary>
    /// What the user may do with the data of a view.
    /// </summary>
    public class ColumnViewOptionsBehavior
    {
        private readonly ColumnView _View;
        private bool _Editable = true;
        private bool _ReadOnly;
        private bool _AutoPopulateColumns = true;
        private bool _AllowIncrementalSearch;

        internal ColumnViewOptionsBehavior(ColumnView view)
        {
            _View = view;
        }

        public bool Editable { get { return _Editable; } set { _Editable = value; _View.OnOptionsChanged(); } }
        public bool ReadOnly { get { return _ReadOnly; } set { _ReadOnly = value; _View.OnOptionsChanged(); } }
        public bool AutoPopulateColumns { get { return _AutoPopulateColumns; } set { _AutoPopulateColumns = value; } }
        public bool AllowIncrementalSearch { get { return _AllowIncrementalSearch; } set { _AllowIncrementalSearch = value; } }
    }

    /// <summary>
    /// How rows are selected.
    /// </summary>
    public class ColumnViewOptionsSelection
    {
        private readonly ColumnView _View;
        private bool _MultiSelect;
        private GridMultiSelectMode _MultiSelectMode = GridMultiSelectMode.RowSelect;
        private bool _EnableAppearanceFocusedRow = true;
        private bool _EnableAppearanceFocusedCell = true;
        private bool _EnableAppearanceHideSelection = true;

        internal ColumnViewOptionsSelection(ColumnView view)
        {
            _View = view;
        }

        public bool MultiSelect { get { return _MultiSelect; } set { _MultiSelect = value; _View.OnOptionsChanged(); } }
        public GridMultiSelectMode MultiSelectMode { get { return _MultiSelectMode; } set { _MultiSelectMode = value; _View.OnOptionsChanged(); } }
        public bool EnableAppearanceFocusedRow { get { return _EnableAppearanceFocusedRow; } set { _EnableAppearanceFocusedRow = value; _View.OnOptionsChanged(); } }
        public bool EnableAppearanceFocusedCell { get { return _EnableAppearanceFocusedCell; } set { _EnableAppearanceFocusedCell = value; _View.OnOptionsChanged(); } }
        public bool EnableAppearanceHideSelection { get { return _EnableAppearanceHideSelection; } set { _EnableAppearanceHideSelection = value; _View.OnOptionsChanged(); } }
    }
}
