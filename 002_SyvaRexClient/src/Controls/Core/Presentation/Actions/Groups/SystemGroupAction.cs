/*
 * Defines the top-level system menu group. It has no parent group and an empty Execute; its image
 * depends on the components provider, and security visibility is applied afterward.
 */
using System;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Controls.Core.Presentation.Actions.Groups
{
	public class SystemGroupAction : AAction
	{
		public SystemGroupAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation)
			: base(actionsManager, null, isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, 7)
		{
			// Uses Control_Panel_24 only when ComponentsProvider() equals "Krypton"; otherwise
			// control_panel_2.
			Image = NcApplication.ComponentsProvider().Equals("Krypton") ? Resources.Control_Panel_24 : Resources.control_panel_2;
			SetSecurityActionsVisible();
		}

		public override void Execute(object sender, EventArgs e)
		{
		}
	}
}
