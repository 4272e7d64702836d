/*
 * Wraps DevExpress nav-bar link event arguments so they also satisfy IItemClickEventArgs. Nothing
 * is added beyond the base constructor.
 */
namespace SyvaRex.Client.Controls.Dx.Common.Actions
{
	using DevExpress.XtraNavBar;

	using SyvaRex.Client.Common.Presentation.UserControls.Events;

	public class NcNavBarLinkEventArgs : NavBarLinkEventArgs, IItemClickEventArgs
	{
		public NcNavBarLinkEventArgs(NavBarItemLink link) : base(link)
		{
		}
	}
}
