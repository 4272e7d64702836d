using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    /// <summary>
    /// The type Add to favorites action.
    /// </summary>
    public class AddToFavoritesAction : AAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddToFavoritesAction"/> class.
        /// </summary>
        /// <param name="actionsManager">The actions manager.</param>
        /// <param name="isVisibleInMenu">The is visible in menu.</param>
        /// <param name="isEnabledInMenu">The is enabled in menu.</param>
        /// <param name="isVisibleInNavigation">The is visible in navigation.</param>
        /// <param name="isEnabledInNavigation">The is enabled in navigation.</param>
        public AddToFavoritesAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, typeof(EditGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, boolActionContext: EnumActionsBool.SecurityActions)
        {
            // Placed under EditGroupAction and given the SecurityActions context, unlike the user
            // settings action, which sits under FileGroupAction with SystemActions.
            this.Image = Resources.Favorites;
            // Ctrl+N is bound here, so any other action using the same shortcut would clash with
            // it.
            this.Shortcut = EnumSystem.Shortcut.CtrlN;
        }

        /// <summary>
        /// Executes the specified <see cref="object" /> sender.
        /// </summary>
        public override void Execute(object sender, EventArgs e)
        {
            // Hands the click straight to CustomListener.DoItemClick with the original sender and
            // arguments; this action raises no event of its own.
            CustomListener.DoItemClick(sender, e);
        }
    }
}
