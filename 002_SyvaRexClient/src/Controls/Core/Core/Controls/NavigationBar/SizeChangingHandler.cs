/*
 * EventHandler-shaped delegate, a separate type that cannot be assigned to or from
 * System.EventHandler.
 */
namespace SyvaRex.Client.Controls.Core.Core.Controls.NavigationBar
{
    using System;

    public delegate void SizeChangingHandler(object sender, EventArgs e);
}
