using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    /// <summary>
    /// Deletes the selected record of the active table; like the add and edit actions it hands
    /// the click to its listener.
    /// </summary>
    public class DeleteRecordAction : AAction
    {
        public DeleteRecordAction(AActionsManager actionsManager,
                                  bool isVisibleInMenu, bool isEnabledInMenu,
                                  bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(
                actionsManager,
                typeof (EditGroupAction),
                isVisibleInMenu, isEnabledInMenu,
                isVisibleInNavigation, isEnabledInNavigation,
                3)
        {
            Image = Resources.grey_delete_24;
            Shortcut = EnumSystem.Shortcut.CtrlD;
        }

        public override void Execute(object sender, global::System.EventArgs e)
        {
            CustomListener.DoItemClick(sender, e);
        }
    }
}
