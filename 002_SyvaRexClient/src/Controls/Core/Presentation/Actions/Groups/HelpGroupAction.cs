using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.System;

namespace SyvaRex.Client.Controls.Core.Presentation.Actions.Groups
{
    /// <summary>
    /// The help group, the last of the menu groups; it holds the about box.
    /// </summary>
    public class HelpGroupAction : AAction
    {
        public HelpGroupAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, null, isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, 8)
        {
        }

        public override void Execute(object sender, EventArgs e)
        {
        }
    }
}
