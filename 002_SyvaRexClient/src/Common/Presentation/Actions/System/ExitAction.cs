/*
 * Adds a file-group action that closes the application through Application.Exit. It is bound to
 * Alt+F1 and always hidden from navigation, because the base receives false for that flag.
 */
using System;
using System.Windows.Forms;
using SyvaRex.Client.Common.Core.Generators;
using System.Diagnostics;
using log4net;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Controls.Core.Core.Forms;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    public class ExitAction : AAction
    {
        public ExitAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, typeof(FileGroupAction), isVisibleInMenu, isEnabledInMenu, false, isEnabledInNavigation, 1)
        {
            Image = Resources.stop;
            Shortcut = EnumSystem.Shortcut.AltF1;
            ShowDocking = false;
        }

        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                Application.Exit();
            }
            catch (Exception ex)
            {
                // If Exit throws, the stack trace goes to the console and the shared
                // NcApplication.ApplicationShouldExit flag is raised, so the exit request is
                // recorded instead of lost.
                Console.WriteLine(ex.StackTrace);
                NcApplication.ApplicationShouldExit = true;
            }
        }
    }
}
