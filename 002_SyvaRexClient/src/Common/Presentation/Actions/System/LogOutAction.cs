/*
 * Defines an Alt+F2 action under FileGroupAction that logs out by closing the main form and then
 * restarting the application.
 */
using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Properties;


namespace SyvaRex.Client.Common.Presentation.Actions.System {
    public class LogOutAction : AAction {

        /// <summary>
        /// False is passed for navigation visibility whatever the caller supplies, so the action is
        /// never built as visible in navigation, and docking is also turned off.
        /// </summary>
        public LogOutAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation): base(actionsManager, typeof(FileGroupAction), isVisibleInMenu, isEnabledInMenu, false, isEnabledInNavigation, (int) ActionMenu.BOTH) {
            Image = Resources.application_key;
            Shortcut = EnumSystem.Shortcut.AltF2;
            ShowDocking = false;
        }

        public override void Execute(object sender, EventArgs e) {
            // If Close throws, Restart is skipped; any exception from either call is caught and
            // dropped, so Execute returns normally.
            try {
                MainForm.Close();
                NcApplication.Restart();
            } catch (Exception) {
            }
        }
    }
}
