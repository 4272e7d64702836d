/*
 * Offers a find command in the search group, with a magnifier icon and Ctrl+F. Running it raises
 * RaiseFind for its subscribers. ClientApplicationException is shown as an info message, and any
 * other exception goes to a detailed message box.
 */
#region Imports

using System;
using System.Windows.Forms;

using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Properties;


#endregion

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    public class FindAction : AAction
    {
        public event EventHandler RaiseFind;

        /// <summary>
        /// The visibility and enable flags go straight to the base, under SearchGroupAction, with 1
        /// as the final argument.
        /// </summary>
        public FindAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu,
                          bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, typeof (SearchGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation,
                   isEnabledInNavigation, 1)
        {
            Image = Resources.magnifier;
            Shortcut = EnumSystem.Shortcut.CtrlF;
            ShowDocking = false;
        }


        /// <summary>
        /// With no RaiseFind subscribers nothing happens. Exceptions thrown by a handler are caught
        /// here and shown to the user, not rethrown.
        /// </summary>
        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                if (RaiseFind != null)
                {
                    RaiseFind(sender, e);
                }
            }
            catch (ClientApplicationException exclie)
            {
                ANcFactory.Instance().CreateInfoMessageBox(exclie.Message);
            }
            catch (Exception exc)
            {
                ANcFactory.Instance().CreateSuperMessageBox(exc.Message, exc);
            }
        }
    }
}
