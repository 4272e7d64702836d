using DevExpress.XtraBars;
using SyvaRex.Client.Common.Presentation.UserControls.Events;

namespace SyvaRex.Client.Widgets.Dx.Events
{
    /// <summary>
    /// Gives the DevExpress bar ItemClickEventArgs the client's IItemClickEventArgs interface, and
    /// passes the item and link on unchanged.
    /// </summary>
    public class NcItemClickEventArgs : ItemClickEventArgs, IItemClickEventArgs
    {
        public NcItemClickEventArgs(BarItem item, BarItemLink link) : base(item, link)
        {
        }
    }
}
