/*
 * Defines the tools group entry in the action hierarchy; the constructor fixes most settings
 * itself, and executing the action has no effect.
 */
using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Enumerations;

namespace SyvaRex.Client.Common.Presentation.Actions.Groups
{
    public class ToolsGroupAction : AAction
    {
        /// <summary>
        /// The two visibility arguments are not passed on: the base always gets false for menu and
        /// navigation visibility, a null group type and 5 as its last argument.
        /// </summary>
        public ToolsGroupAction(AActionsManager actionsManager,
                                   bool isVisibleInMenu,
                                   bool isEnabledInMenu,
                                   bool isVisibleInNavigation,
                                   bool isEnabledInNavigation)
            : base(actionsManager, null, false, isEnabledInMenu, false, isEnabledInNavigation, 5)
        {
        }

        
        /// <summary>
        /// Intentionally empty, so invoking the group entry does nothing.
        /// </summary>
        public override void Execute(object sender, EventArgs e)
        {

        }

        

    }
}
