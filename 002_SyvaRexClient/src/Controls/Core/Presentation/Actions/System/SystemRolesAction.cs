/*
 * Declares the system roles module action. It registers under SystemGroupAction and passes the
 * menu and navigation flags, the number 2, DxSystemRoleListForm and SystemRolesDTO to the base
 * constructor.
 */
namespace SyvaRex.Client.Controls.Core.Presentation.Actions.System
{
	using SyvaRex.Client.Common.Core.Generators;
	using SyvaRex.Client.Common.Presentation.Actions.Custom;
	using SyvaRex.Client.Controls.Core.Presentation.Actions.Groups;
	using SyvaRex.Client.Controls.Core.Security.Controls;
	using SyvaRex.Client.Properties;
	using SyvaRex.Server.Data.Security.DTO;

	public class SystemRolesAction : AModuleAction
	{
		public SystemRolesAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu,
			bool isVisibleInNavigation, bool isEnabledInNavigation) :
				base(actionsManager, typeof(SystemGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation,
						isEnabledInNavigation, 2, typeof(DxSystemRoleListForm), typeof(SystemRolesDTO))
		{
			// The image is set after the base constructor has run, so it replaces whatever the
			// base assigned.
			Image = Resources.user_configurator;

			SetSecurityActionsVisible();
		}
	}
}
