/*
 * Defines an action placed under FileGroupAction whose Execute only raises
 * RaiseShowApplicationSettings. Showing the settings is therefore left to whatever handler
 * subscribes to that event.
 */
using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Properties;


namespace SyvaRex.Client.Common.Presentation.Actions.System {
    public class ApplicationSettingsAction : AAction {
        public event EventHandler RaiseShowApplicationSettings;

        public ApplicationSettingsAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation): base(actionsManager, typeof(FileGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, 5) {
            Image = Resources.tag_blue;
        }

        public override void Execute(object sender, EventArgs e) {
            // The event is raised through ExceptionEventHandler.Run instead of being invoked
            // directly, and the original sender and arguments are passed on unchanged.
            ExceptionEventHandler.Run(RaiseShowApplicationSettings, sender, e);
        }
    }
}
