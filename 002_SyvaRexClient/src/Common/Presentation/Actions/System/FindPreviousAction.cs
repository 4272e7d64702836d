using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    /// <summary>
    /// Repeats the last search of the find dialog towards the previous match; the main form
    /// subscribes to RaiseFindPrevious.
    /// </summary>
    public class FindPreviousAction : AAction
    {
        public event EventHandler RaiseFindPrevious;

        public FindPreviousAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu,
                          bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, typeof (SearchGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation,
                   isEnabledInNavigation, 3)
        {
            Image = Resources.Back_02_h;
            Shortcut = EnumSystem.Shortcut.ShiftF3;
            ShowDocking = false;
        }

        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                if (RaiseFindPrevious != null)
                {
                    RaiseFindPrevious(sender, e);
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
