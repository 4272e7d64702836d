using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    /// <summary>
    /// The type User settings action.
    /// </summary>
    public class UserSettingsAction : AAction
    {
        /// <summary>
        /// The raise show user settings.
        /// </summary>
        public event EventHandler RaiseShowUserSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserSettingsAction"/> class.
        /// </summary>
        /// <param name="actionsManager">The actions manager.</param>
        /// <param name="isVisibleInMenu">The is visible in menu.</param>
        /// <param name="isEnabledInMenu">The is enabled in menu.</param>
        /// <param name="isVisibleInNavigation">The is visible in navigation.</param>
        /// <param name="isEnabledInNavigation">The is enabled in navigation.</param>
        public UserSettingsAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation) : base(actionsManager, typeof(FileGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, boolActionContext: EnumActionsBool.SystemActions)
        {
            // The icon is assigned before SetSecurityActionsVisible runs.
            this.Image = Resources.tag_yellow;
            // Runs after the base constructor, so the visibility and enabled flags passed in for
            // menu and navigation are already stored when security visibility is applied.
            SetSecurityActionsVisible();
        }

        /// <summary>
        /// Executes the specified <see cref="object" /> sender.
        /// </summary>
        public override void Execute(object sender, EventArgs e)
        {
            // Raises RaiseShowUserSettings through ExceptionEventHandler.Run rather than invoking
            // it directly; if no handler is attached the event is null and is passed on as null.
            ExceptionEventHandler.Run(this.RaiseShowUserSettings, sender, e);
        }

    }
}
