/*
 * A DevExpress navigation bar group that stores its own bar id and its parent's.
 */
using DevExpress.XtraNavBar;
using SyvaRex.Client.Common.Presentation.Actions.System;

namespace SyvaRex.Client.Widgets.Dx
{
    public class NcNavBarGroup : NavBarGroup
    {
        public string NavigationBarId { get; set; }
        public string ParentNavigationBarId { get; set; }
    }
}
