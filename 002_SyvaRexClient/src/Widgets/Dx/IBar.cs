namespace SyvaRex.Client.Widgets.Dx
{
    /// <summary>
    /// A toolbar of the DevExpress suite (NcBar), known to shared code without a DevExpress
    /// reference.
    /// </summary>
    public interface IBar
    {
    }
}
