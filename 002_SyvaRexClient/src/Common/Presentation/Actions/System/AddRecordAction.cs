/*
 * Add-record command placed under EditGroupAction and identified by MenuItemActions.Add. It uses a
 * grey add icon and the Ctrl+N shortcut, and on execution it forwards the click to the listener.
 */
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    public class AddRecordAction : AAction
    {
        public AddRecordAction(AActionsManager actionsManager,
                               bool isVisibleInMenu, bool isEnabledInMenu,
                               bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(
                actionsManager,
                typeof (EditGroupAction),
                isVisibleInMenu, isEnabledInMenu,
                isVisibleInNavigation, isEnabledInNavigation,
                (int) EnumSystem.MenuItemActions.Add)
        {
            Image = Resources.grey_add_16;
            Shortcut = EnumSystem.Shortcut.CtrlN;
        }

        /// <summary>
        /// The sender and event args go unchanged to CustomListener from the base AAction, and the
        /// listener does the actual work.
        /// </summary>
        public override void Execute(object sender, global::System.EventArgs e)
        {
            CustomListener.DoItemClick(sender, e);
        }
    }
}
