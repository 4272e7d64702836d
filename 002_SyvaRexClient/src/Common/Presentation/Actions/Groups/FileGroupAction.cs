using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.System;

namespace SyvaRex.Client.Common.Presentation.Actions.Groups
{
    /// <summary>
    /// The first top-level group: exit, log out, password and settings.
    /// </summary>
    public class FileGroupAction : AAction
    {
        public FileGroupAction(AActionsManager actionsManager,
            bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation) :
            base(actionsManager, null, isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, 0)
        {
        }

        public override void Execute(object sender, EventArgs e)
        {
        }
    }
}
