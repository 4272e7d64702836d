namespace SyvaRex.Client.Widgets.Dx
{
    /// <summary>
    /// The manager of a form's toolbars and menus in the DevExpress suite (NcBarManager), known
    /// to shared code without a DevExpress reference.
    /// </summary>
    public interface IBarManager
    {
    }
}
