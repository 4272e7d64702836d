/*
 * Adds an accessories action that launches Notepad as a separate process. It matches the Explorer
 * action but has no shortcut and passes 2 rather than 3 as the last base argument.
 */
using System;
using System.Diagnostics;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    public class NotepadAction : AAction
    {
        #region Constructors & Destructors

        public NotepadAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, typeof(AccessoriesGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, 2)
        {
            Image = Resources.notepad;
            ShowDocking = false;
        }

        #endregion Constructors & Destructors

        #region Public Methods

        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                // The empty catch swallows a failed start, so the caller gets no exception and the
                // user sees no message.
                Process.Start("notepad.exe");
            }
            catch (Exception)
            {
            }
        }

        #endregion Public Methods
    }
}
