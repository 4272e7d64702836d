/*
 * Event delegate whose handlers receive click details through ItemClickEventArgs.
 */
namespace SyvaRex.Client.Controls.Core.Core.Controls.NavigationBar
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

}
