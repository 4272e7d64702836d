/*
 * Declares the system-group action that opens the object-locks list form, bound to the lock DTO,
 * through the module-opening Execute it inherits from AModuleAction.
 */
using SyvaRex.Client.Common.Presentation.Actions.Custom;
using SyvaRex.Client.Controls.Core.Presentation.Actions.Groups;
using SyvaRex.Client.Controls.Core.Security.Controls;
using SyvaRex.Server.Data.Security.DTO;


namespace SyvaRex.Client.Controls.Core.Presentation.Actions.System
{
    /// <summary>
    /// Open view form For System Object Locks
    /// </summary>
    public class SystemObjectLocksAction : AModuleAction
    {
        public SystemObjectLocksAction(SyvaRex.Client.Common.Core.Generators.AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, typeof(SystemGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, 3, typeof(DxSystemObjectLocksForm),
                                    typeof(SystemObjectLocksDTO))
        {
            Image = Properties.Resources.Lock_h;
            // This call runs after the base constructor has stored the flags, so it can only turn
            // visibility off outside a remote application.
            SetSecurityActionsVisible();
        }
    }
}
