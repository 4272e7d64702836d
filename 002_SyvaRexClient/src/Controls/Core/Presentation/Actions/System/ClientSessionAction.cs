namespace SyvaRex.Client.Controls.Core.Presentation.Actions.System
{
	using SyvaRex.Client.Common.Core.Generators;
	using SyvaRex.Client.Common.Presentation.Actions.Custom;
	using SyvaRex.Client.Controls.Core.Presentation.Actions.Groups;
	using SyvaRex.Client.Properties;
	using SyvaRex.Server.Data.Security.DTO;

	/// <summary>
	/// Lists the client sessions on the generic table.
	/// </summary>
	public class ClientSessionAction : AModuleAction
	{
		public ClientSessionAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu,
			bool isVisibleInNavigation, bool isEnabledInNavigation) :
				base(actionsManager, typeof(SystemGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation,
						isEnabledInNavigation, 5, typeof(ClientSessionDTO))
		{
			Image = Resources.Globe_Connected_h;

			SetSecurityActionsVisible();
		}
	}
}
