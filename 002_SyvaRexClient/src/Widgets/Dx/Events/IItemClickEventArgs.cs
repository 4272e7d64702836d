namespace SyvaRex.Client.Common.Presentation.UserControls.Events
{
    /// <summary>
    /// The arguments of a click on a menu, toolbar or navigation bar item, whichever control
    /// raised it (NcItemClickEventArgs for bar items, NcNavBarLinkEventArgs for navigation links).
    /// </summary>
    public interface IItemClickEventArgs
    {
    }
}
