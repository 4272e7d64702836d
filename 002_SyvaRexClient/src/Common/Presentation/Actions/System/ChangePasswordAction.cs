/*
 * Exposes a change-password action in the file group. Running it forwards to the handlers
 * subscribed to RaiseChangePassword, so the password change itself is done by the subscriber.
 */
using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    public class ChangePasswordAction : AAction
    {
        #region Private Variables

        /// <summary>
        /// Subscribers do all the work, since Execute only hands this event on to
        /// ExceptionEventHandler.Run.
        /// </summary>
        public event EventHandler RaiseChangePassword;

        #endregion Private Variables

        #region Constructors & Destructors

        public ChangePasswordAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, typeof(FileGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, 3)
        {
            Image = Resources.key;
            ShowDocking = false;
            // Security-based visibility is applied after the image and docking flag are set.
            SetSecurityActionsVisible();
        }

        #endregion Constructors & Destructors

        public override void Execute(object sender, EventArgs e)
        {
            // Passes the event along with Execute's own sender and arguments, unchanged.
            ExceptionEventHandler.Run(RaiseChangePassword, sender, e);
        }
    }
}
