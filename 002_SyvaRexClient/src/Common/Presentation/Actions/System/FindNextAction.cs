using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    /// <summary>
    /// Repeats the last search of the find dialog towards the next match; the main form
    /// subscribes to RaiseFindNext.
    /// </summary>
    public class FindNextAction : AAction
    {
        public event EventHandler RaiseFindNext;

        public FindNextAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu,
                          bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, typeof (SearchGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation,
                   isEnabledInNavigation, 2)
        {
            Image = Resources.Forward_02_h;
            Shortcut = EnumSystem.Shortcut.F3;
            ShowDocking = false;
        }

        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                if (RaiseFindNext != null)
                {
                    RaiseFindNext(sender, e);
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
