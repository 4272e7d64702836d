using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.Presentation.Exceptions;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    /// <summary>
    /// Puts the grid of the active module back to its default layout.
    /// </summary>
    public class ResetGridLayoutAction : AAction
    {
        public ResetGridLayoutAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu,
                                     bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, typeof(ToolsGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation,
                   isEnabledInNavigation, 1)
        {
            ShowDocking = false;
        }

        public override void Execute(object sender, EventArgs e)
        {
            ExceptionEventHandler.Run((o, args) =>
            {
                IModuleController module = ModuleManager.CurrentModule;
                if (module != null && module.ModuleForm != null)
                {
                    module.ModuleForm.ResetGridLayout();
                }
            }, sender, e);
        }
    }
}
