using System;
using System.Collections.Generic;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    /// <summary>
    /// Switches the user interface to German; the counterpart of DefaultLanguageAction.
    /// </summary>
    public class GermanLanguageAction : AAction
    {
        public GermanLanguageAction(AActionsManager actionsManager,
            bool isVisibleInMenu,
            bool isEnabledInMenu,
            bool isVisibleInNavigation,
            bool isEnabledInNavigation)
            : base(actionsManager, typeof(LocalizationGroupAction),
            isVisibleInMenu,
            isEnabledInMenu,
            isVisibleInNavigation,
            isEnabledInNavigation,
            2)
        {
            ShowDocking = false;
        }

        public override void Execute(object sender, EventArgs e)
        {
            // The default language entry is unchecked so only this one stays selected.
            IList<Type> types = new List<Type>();
            types.Add(typeof(DefaultLanguageAction));

            ActionsManager.CheckActions(false, types);

            MainForm.SetLanguage("de");
        }
    }
}
