/*
 * Edit-record command placed under EditGroupAction with id 1. It uses a grey edit icon and the
 * Ctrl+Shift+E shortcut, and on execution it forwards the click to the listener.
 */
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    public class EditRecordAction : AAction
    {
        public EditRecordAction(AActionsManager actionsManager,
                                bool isVisibleInMenu, bool isEnabledInMenu,
                                bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(
                actionsManager,
                typeof (EditGroupAction),
                isVisibleInMenu, isEnabledInMenu,
                isVisibleInNavigation, isEnabledInNavigation,
                1)
        {
            Image = Resources.grey_edit_16;
            Shortcut = EnumSystem.Shortcut.CtrlShiftE;
        }

        /// <summary>
        /// The sender and event args go unchanged to CustomListener, which handles the edit.
        /// </summary>
        public override void Execute(object sender, global::System.EventArgs e)
        {
            CustomListener.DoItemClick(sender, e);
        }
    }
}
