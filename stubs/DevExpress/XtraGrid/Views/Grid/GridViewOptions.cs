// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Options and appearances of the grid view; the view hands them on to its
// System.Windows.Forms.DataGridView (header, indicator, row height, colours).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        private readonly GridView _View;
        private bool _ShowGroupPanel = true;
        private bool _ShowIndicator = true;
        private bool _RowAutoHeight;
        private bool _ShowAutoFilterRow;
        private bool _ColumnAutoWidth = true;
        private bool _ShowColumnHeaders = true;
        private bool _ShowGroupedColumns;
        private bool _EnableAppearanceEvenRow;
        private bool _EnableAppearanceOddRow;
        private bool _ShowFilterPanel = true;
        private DefaultBoolean _ShowHorizontalLines = DefaultBoolean.Default;
        private DefaultBoolean _ShowVerticalLines = DefaultBoolean.Default;

        internal GridOptionsView(GridView view)
        {
            _View = view;
        }

        public bool ShowGroupPanel { get { return _ShowGroupPanel; } set { _ShowGroupPanel = value; _View.OnOptionsChangedInternal(); } }
        public bool ShowIndicator { get { return _ShowIndicator; } set { _ShowIndicator = value; _View.OnOptionsChangedInternal(); } }
        public bool RowAutoHeight { get { return _RowAutoHeight; } set { _RowAutoHeight = value; _View.OnOptionsChangedInternal(); } }
        public bool ShowAutoFilterRow { get { return _ShowAutoFilterRow; } set { _ShowAutoFilterRow = value; _View.OnOptionsChangedInternal(); } }
        public bool ColumnAutoWidth { get { return _ColumnAutoWidth; } set { _ColumnAutoWidth = value; _View.OnOptionsChangedInternal(); } }
        public bool ShowColumnHeaders { get { return _ShowColumnHeaders; } set { _ShowColumnHeaders = value; _View.OnOptionsChangedInternal(); } }
        public bool ShowGroupedColumns { get { return _ShowGroupedColumns; } set { _ShowGroupedColumns = value; _View.OnOptionsChangedInternal(); } }
        public bool EnableAppearanceEvenRow { get { return _EnableAppearanceEvenRow; } set { _EnableAppearanceEvenRow = value; _View.OnOptionsChangedInternal(); } }
        public bool EnableAppearanceOddRow { get { return _EnableAppearanceOddRow; } set { _EnableAppearanceOddRow = value; _View.OnOptionsChangedInternal(); } }

        /// <summary>
        /// Whether the bar at the bottom shows the active filter (with a button to clear it).
        /// </summary>
        public bool ShowFilterPanel { get { return _ShowFilterPanel; } set { _ShowFilterPanel = value; _View.OnOptionsChangedInternal(); } }

        public DefaultBoolean ShowHorizontalLines { get { return _ShowHorizontalLines; } set { _ShowHorizontalLines = value; _View.OnOptionsChangedInternal(); } }
        public DefaultBoolean ShowVerticalLines { get { return _ShowVerticalLines; } set { _ShowVerticalLines = value; _View.OnOptionsChangedInternal(); } }
    }

    public class GridOptionsCustomization
    {
        private readonly GridView _View;
        private bool _AllowColumnMoving = true;
        private bool _AllowColumnResizing = true;
        private bool _AllowFilter = true;
        private bool _AllowGroup = true;
        private bool _AllowSort = true;
        private bool _AllowQuickHideColumns = true;

        internal GridOptionsCustomization(GridView view)
        {
            _View = view;
        }

        public bool AllowColumnMoving { get { return _AllowColumnMoving; } set { _AllowColumnMoving = value; _View.OnOptionsChangedInternal(); } }
        public bool AllowColumnResizing { get { return _AllowColumnResizing; } set { _AllowColumnResizing = value; _View.OnOptionsChangedInternal(); } }
        public bool AllowFilter { get { return _AllowFilter; } set { _AllowFilter = value; _View.OnOptionsChangedInternal(); } }
        public bool AllowGroup { get { return _AllowGroup; } set { _AllowGroup = value; _View.OnOptionsChangedInternal(); } }
        public bool AllowSort { get { return _AllowSort; } set { _AllowSort = value; _View.OnOptionsChangedInternal(); } }
        public bool AllowQuickHideColumns { get { return _AllowQuickHideColumns; } set { _AllowQuickHideColumns = value; } }
    }

    public class GridOptionsMenu
    {
        public GridOptionsMenu()
        {
            EnableColumnMenu = true;
            EnableGroupPanelMenu = true;
            EnableFooterMenu = true;
        }

        public bool EnableColumnMenu { get; set; }
        public bool EnableGroupPanelMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
    }

    /// <summary>
    /// The appearances of the parts of a grid view.
    /// </summary>
    public class GridViewAppearances
    {
        private readonly AppearanceObject _FocusedCell = new AppearanceObject();
        private readonly AppearanceObject _FocusedRow = new AppearanceObject();
        private readonly AppearanceObject _HideSelectionRow = new AppearanceObject();
        private readonly AppearanceObject _SelectedRow = new AppearanceObject();
        private readonly AppearanceObject _Row = new AppearanceObject();
        private readonly AppearanceObject _EvenRow = new AppearanceObject();
        private readonly AppearanceObject _OddRow = new AppearanceObject();
        private readonly AppearanceObject _HeaderPanel = new AppearanceObject();
        private readonly AppearanceObject _GroupRow = new AppearanceObject();
        private readonly AppearanceObject _GroupPanel = new AppearanceObject();
        private readonly AppearanceObject _FilterPanel = new AppearanceObject();
        private readonly AppearanceObject _Empty = new AppearanceObject();

        internal GridViewAppearances(GridView view)
        {
            EventHandler changed = delegate { view.OnOptionsChangedInternal(); };
            foreach (AppearanceObject appearance in All)
                appearance.Changed += changed;
        }

        private AppearanceObject[] All
        {
            get { return new[] { _FocusedCell, _FocusedRow, _HideSelectionRow, _SelectedRow, _Row, _EvenRow, _OddRow, _HeaderPanel, _GroupRow, _GroupPanel, _FilterPanel, _Empty }; }
        }

        public AppearanceObject FocusedCell { get { return _FocusedCell; } }
        public AppearanceObject FocusedRow { get { return _FocusedRow; } }
        public AppearanceObject HideSelectionRow { get { return _HideSelectionRow; } }
        public AppearanceObject SelectedRow { get { return _SelectedRow; } }
        public AppearanceObject Row { get { return _Row; } }
        public AppearanceObject EvenRow { get { return _EvenRow; } }
        public AppearanceObject OddRow { get { return _OddRow; } }
        public AppearanceObject HeaderPanel { get { return _HeaderPanel; } }
        public AppearanceObject GroupRow { get { return _GroupRow; } }
        public AppearanceObject GroupPanel { get { return _GroupPanel; } }
        public AppearanceObject FilterPanel { get { return _FilterPanel; } }
        public AppearanceObject Empty { get { return _Empty; } }
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    /// <summary>
    /// Lets handlers colour one cell: the appearance starts empty, values set on it are used.
    /// </summary>
    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = appearance;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Appearance = appearance;
        }

        public int RowHandle { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; private set; }
        public bool Handled { get; set; }
    }

    public enum GridMenuType
    {
        User,
        Summary,
        Column,
        Group,
        Row
    }

    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

    /// <summary>
    /// A context menu is about to be shown; handlers may change Menu or set Allow to false.
    /// </summary>
    public class GridMenuEventArgs : EventArgs
    {
        public GridMenuEventArgs(GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo, Point point)
        {
            MenuType = menuType;
            Menu = menu;
            HitInfo = hitInfo;
            Point = point;
            Allow = true;
        }

        public GridMenuType MenuType { get; private set; }
        public GridViewMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; private set; }
        public Point Point { get; private set; }
        public bool Allow { get; set; }
    }

    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);

    public class RowObjectEventArgs : EventArgs
    {
        public RowObjectEventArgs(int rowHandle)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest
    {
        None,
        RowCell,
        Row,
        RowIndicator,
        Column,
        ColumnPanel,
        GroupPanel,
        GroupPanelColumn,
        FilterPanel,
        EmptyRow
    }

    /// <summary>
    /// What is under a point of the grid: a row, a cell, a column header, the group panel.
    /// </summary>
    public class GridHitInfo
    {
        public GridHitInfo()
        {
            RowHandle = GridControl.InvalidRowHandle;
        }

        public GridHitInfo(GridHitTest hitTest, int rowHandle, GridColumn column, Point hitPoint)
        {
            HitTest = hitTest;
            RowHandle = rowHandle;
            Column = column;
            HitPoint = hitPoint;
        }

        public GridHitTest HitTest { get; private set; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public Point HitPoint { get; private set; }

        public bool IsValid { get { return HitTest != GridHitTest.None; } }
        public bool InRow { get { return HitTest == GridHitTest.Row || HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator; } }
        public bool InRowCell { get { return HitTest == GridHitTest.RowCell; } }
        public bool InColumn { get { return HitTest == GridHitTest.Column; } }
        public bool InColumnPanel { get { return HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnPanel; } }
        public bool InGroupPanel { get { return HitTest == GridHitTest.GroupPanel || HitTest == GridHitTest.GroupPanelColumn; } }
        public bool InFilterPanel { get { return HitTest == GridHitTest.FilterPanel; } }
        public bool InGroupRow { get; internal set; }
    }
}

namespace DevExpress.XtraGrid.Menu
{
    using DevExpress.XtraGrid.Views.Grid;

    /// <summary>
    /// A context menu of a grid view.
    /// </summary>
    public class GridViewMenu : DXPopupMenu
    {
        public GridViewMenu(GridView view)
        {
            View = view;
        }

        public GridView View { get; private set; }
    }

    /// <summary>
    /// The menu of a column header: sorting, grouping, hiding, best fit and clearing the filter.
    /// </summary>
    public class GridViewColumnMenu : GridViewMenu
    {
        public GridViewColumnMenu(GridView view, GridColumn column) : base(view)
        {
            Column = column;
        }

        public GridColumn Column { get; private set; }
    }

    /// <summary>
    /// The menu of the group panel: expanding, collapsing and clearing the grouping.
    /// </summary>
    public class GridViewGroupPanelMenu : GridViewMenu
    {
        public GridViewGroupPanelMenu(GridView view) : base(view)
        {
        }
    }
}
