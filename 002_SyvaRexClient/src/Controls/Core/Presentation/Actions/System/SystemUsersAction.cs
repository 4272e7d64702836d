namespace SyvaRex.Client.Controls.Core.Presentation.Actions.System
{
	using SyvaRex.Client.Common.Core.Generators;
	using SyvaRex.Client.Common.Presentation.Actions.Custom;
	using SyvaRex.Client.Controls.Core.Presentation.Actions.Groups;
	using SyvaRex.Client.Properties;
	using SyvaRex.Server.Common.Core.Reflection;
	using SyvaRex.Server.Data.Security.DTO;

	/// <summary>
	/// Opens the list of system users, where users are added, edited and given passwords. The
	/// module form is named by its type name, as AModuleAction names the generic table form.
	/// </summary>
	public class SystemUsersAction : AModuleAction
	{
		public SystemUsersAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu,
			bool isVisibleInNavigation, bool isEnabledInNavigation) :
				base(actionsManager, typeof(SystemGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation,
						isEnabledInNavigation, 1,
						ReflectionManager.GetInstance().ClassForName("SyvaRex.Client.Controls.Core.Security.Controls.DxSystemUsersForm, SyvaRex.Client"),
						typeof(SystemUsersDTO))
		{
			Image = Resources.grey_key_16;

			SetSecurityActionsVisible();
		}
	}
}
