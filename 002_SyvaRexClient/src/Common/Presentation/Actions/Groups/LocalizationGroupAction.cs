/*
 * Top-level language group action, registered under GroupIds.Localization with a null parent type.
 * Its icon depends on the components provider, and executing it runs no code.
 */
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Common.Presentation.Actions.Groups
{
    /// <summary>
    /// Action for section language.
    /// </summary>
    public class LocalizationGroupAction : AAction
    {
        public LocalizationGroupAction(AActionsManager actionsManager,
                                       bool isVisibleInMenu, bool isEnabledInMenu,
                                       bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, null, isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation,
                   isEnabledInNavigation, (int) GroupIds.Localization)
        {
            // The _24 globe resource is used only when NcApplication.ComponentsProvider() returns
            // exactly "Krypton"; every other value gets Globe_Connected_h.
            Image = NcApplication.ComponentsProvider().Equals("Krypton") ? Resources.Globe_Connected_h_24 : Resources.Globe_Connected_h;
        }

        /// <summary>
        /// The body is empty, so selecting the group itself does nothing here.
        /// </summary>
        public override void Execute(object sender, global::System.EventArgs e)
        {
        }
    }
}
