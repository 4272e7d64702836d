/*
 * Adds a menu identifier and its parent's identifier to a DevExpress bar sub-item.
 */
using DevExpress.XtraBars;

namespace SyvaRex.Client.Widgets.Dx
{
    public class NcMenuBarSubItem : BarSubItem
    {
            public string MenuId { get; set; }

            public string ParentMenuId { get; set; }
    }
}
