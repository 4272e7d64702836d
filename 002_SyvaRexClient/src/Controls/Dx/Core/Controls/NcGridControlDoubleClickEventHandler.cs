/*
 * EventHandler-shaped delegate of its own type; the OnTableDoubleClick event of
 * IChildEntityManagableView uses it.
 */
namespace SyvaRex.Client.Controls.Dx.Core.Controls
{
	using System;

	public delegate void NcGridControlDoubleClickEventHandler(object sender, EventArgs e);
}
