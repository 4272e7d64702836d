/*
 * Same shape as System.EventHandler yet a distinct delegate type, so neither converts to the
 * other.
 */
namespace SyvaRex.Client.Controls.Core.Core.Controls
{
    using System;

    public delegate void ItemEnableChangedEventHandler(object sender, EventArgs e);
}
