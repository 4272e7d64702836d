/*
 * Registers an action under the Help group that opens AboutForm, with its menu and navigation
 * visibility and enabled flags passed through from the caller.
 */
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Custom;
using System.Windows.Forms;
using SyvaRex.Client.Controls.Core.Presentation.Actions.Groups;
using SyvaRex.Client.Controls.Core.Core.Forms;

namespace SyvaRex.Client.Controls.Core.Presentation.Actions.Custom
{
	public class AboutAction : AModuleAction
	{
		#region Constructors

		public AboutAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation)
			: base(actionsManager, typeof(HelpGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, 1, typeof(AboutForm), null)
		{
			Image = Properties.Resources.information;
			// With this flag set and docking turned off, the form opens as a dialog instead of a
			// docked panel.
			ShowDialog = true;
			ShowDocking = false;
		}

		#endregion Constructors
	}
}
