/*
 * Adds an accessories action, bound to the CtrlShift2 shortcut, that launches Windows Explorer as
 * a separate process with no arguments.
 */
using System;
using System.Diagnostics;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    public class ExplorerAction : AAction
    {
        #region Constructors & Destructors

        public ExplorerAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, typeof(AccessoriesGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, 3)
        {
            Image = Resources.folder_explore;
            Shortcut = EnumSystem.Shortcut.CtrlShift2;
            ShowDocking = false;
        }

        #endregion Constructors & Destructors

        #region Public Methods

        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                // Any exception from Process.Start, for example when the program cannot be found,
                // is caught and discarded. A failed launch therefore shows the user nothing, and
                // Execute always returns normally.
                Process.Start("explorer.exe");
            }
            catch (Exception)
            {
            }
        }

        #endregion Public Methods
    }
}
