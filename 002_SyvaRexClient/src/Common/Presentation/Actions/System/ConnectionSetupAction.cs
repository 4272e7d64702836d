/*
 * Adds a file-group action that opens the connection setup dialog modally. Exceptions thrown while
 * showing it go through ExceptionEventHandler.Run instead of escaping the click.
 */
using System;
using System.Windows.Forms;
using log4net;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Controls.Core.Core.Forms;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    public class ConnectionSetupAction : AAction
    {
        public ConnectionSetupAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, typeof(FileGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, 7)
        {
            Image = Resources.key;
            ShowDocking = false;
            // The action is hidden from navigation whatever the constructor argument said.
            IsVisibleInNavigation = false;
            // The menu entry stays only if the caller asked for it and the application runs
            // remotely without WCF. For a local or WCF client it is hidden even when
            // isVisibleInMenu is true.
            IsVisibleInMenu = IsVisibleInMenu && NcApplication.IsRemoteApplication && !NcApplication.UseWcf;
        }

        public override void Execute(object sender, EventArgs e)
        {
            ExceptionEventHandler.Run((o, args) =>
            {
                ConnectionSetupForm form = new ConnectionSetupForm(false);
                form.ShowDialog();
            }, sender, e);
        }
    }
}
