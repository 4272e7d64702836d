namespace SyvaRex.Client.Controls.Core.Presentation.Actions.System
{
	using SyvaRex.Client.Common.Core.Generators;
	using SyvaRex.Client.Common.Presentation.Actions.Custom;
	using SyvaRex.Client.Controls.Core.Presentation.Actions.Groups;
	using SyvaRex.Client.Controls.Core.Security.Controls;
	using SyvaRex.Client.Properties;
	using SyvaRex.Server.Data.Security.DTO;

	/// <summary>
	/// Opens the list of system users, where users are added, edited and given passwords.
	/// </summary>
	public class SystemUsersAction : AModuleAction
	{
		public SystemUsersAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu,
			bool isVisibleInNavigation, bool isEnabledInNavigation) :
				base(actionsManager, typeof(SystemGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation,
						isEnabledInNavigation, 1, typeof(DxSystemUsersForm), typeof(SystemUsersDTO))
		{
			Image = Resources.grey_key_16;

			SetSecurityActionsVisible();
		}
	}
}
