/*
 * Delegate with EventHandler's shape; being its own type, it is not interchangeable with
 * EventHandler.
 */
namespace SyvaRex.Client.Controls.Core.Core.Controls.NavigationBar
{
    using System;

    public delegate void CollectionUpdatedEventHandler(object sender, EventArgs e);
}
