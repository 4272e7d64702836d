// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The context menus of the tree list, shown through a System.Windows.Forms
// ContextMenuStrip.
using System;
using System.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Menu
{
    /// <summary>
    /// A context menu of a tree list; Column is set for the menu of a column header.
    /// </summary>
    public class TreeListMenu : DXPopupMenu
    {
        public TreeListMenu(TreeList treeList, TreeListColumn column)
        {
            TreeList = treeList;
            Column = column;
        }

        public TreeList TreeList { get; private set; }
        public TreeListColumn Column { get; private set; }
    }

    public delegate void TreeListMenuEventHandler(object sender, TreeListMenuEventArgs e);

    /// <summary>
    /// A tree list menu is about to be shown; handlers may change the items or set Allow to false.
    /// </summary>
    public class TreeListMenuEventArgs : EventArgs
    {
        public TreeListMenuEventArgs(TreeListMenu menu, Point point)
        {
            Menu = menu;
            Point = point;
            Allow = true;
        }

        public TreeListMenu Menu { get; set; }
        public Point Point { get; private set; }
        public bool Allow { get; set; }
    }
}
