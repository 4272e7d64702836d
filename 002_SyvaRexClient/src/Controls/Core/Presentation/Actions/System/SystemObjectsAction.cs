/*
 * Declares the system-group action that opens the system-objects list form, bound to its DTO, and
 * shows it through the inherited AModuleAction.Execute.
 */
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Client.Common.Presentation.Actions.Custom;
using SyvaRex.Client.Controls.Core.Presentation.Actions.Groups;
using SyvaRex.Client.Controls.Core.Security.Controls;


namespace SyvaRex.Client.Controls.Core.Presentation.Actions.System
{
    /// <summary>
    /// Open view form For System Objects
    /// </summary>
    public class SystemObjectsAction : AModuleAction
    {
        public SystemObjectsAction(SyvaRex.Client.Common.Core.Generators.AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, typeof(SystemGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation,6, typeof(DxSystemObjectListForm), typeof(SystemObjectsDTO))
        {
            Image = Properties.Resources.database_gear;
            // The menu and navigation flags passed in stay on only in a remote application.
            SetSecurityActionsVisible();
        }
    }
}
