/*
 * Defines a group action that appears only in navigation and passes null where other actions pass
 * their group type. Its Execute does nothing, and its image depends on the component provider.
 */
using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Properties;


namespace SyvaRex.Client.Common.Presentation.Actions.Groups {
    public class AccessoriesGroupAction : AAction {
        public AccessoriesGroupAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation): base(actionsManager, null, isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, (int) ActionMenu.NAVIGATION) {
            // The provider name is compared exactly with "Krypton", and any other value selects
            // the other image resource.
            Image = NcApplication.ComponentsProvider().Equals("Krypton") ? Resources.Media_Center_24 : Resources.Media_Center;
        }

        public override void Execute(object sender, EventArgs e) {}
    }
}
