/*
 * Adds a menu action in the accessories group that opens the Windows calculator through
 * Process.Start, with its own icon and shortcut and no docking.
 */
using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.ApplicationEngine;
using System.Diagnostics;
using log4net;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    public class CalculatorAction : AAction
    {
        /// <summary>
        /// The four visibility and enabled flags go to the base unchanged.
        /// </summary>
        public CalculatorAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, typeof(AccessoriesGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, 1)
        {
            Image = Resources.calculator;
            Shortcut = EnumSystem.Shortcut.CtrlShift0;
            ShowDocking = false;
        }

        public override void Execute(object sender, EventArgs e)
        {
            // A failed launch is caught and dropped, so the user sees no message and the caller
            // gets no exception.
            try
            {
                Process.Start("calc.exe");
            }
            catch (Exception)
            {
            }
        }
    }
}
