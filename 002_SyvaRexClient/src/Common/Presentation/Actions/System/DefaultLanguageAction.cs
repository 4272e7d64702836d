/*
 * An action in the localization group that switches the main form to the "en" language code.
 * Before switching, it calls CheckActions with false for GermanLanguageAction.
 */
using System;
using System.Collections.Generic;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Groups;

namespace SyvaRex.Client.Common.Presentation.Actions.System
{
    public class DefaultLanguageAction : AAction
    {
        public DefaultLanguageAction(AActionsManager actionsManager, 
            bool isVisibleInMenu, 
            bool isEnabledInMenu, 
            bool isVisibleInNavigation, 
            bool isEnabledInNavigation) 
            : base(actionsManager, typeof(LocalizationGroupAction), 
            isVisibleInMenu, 
            isEnabledInMenu, 
            isVisibleInNavigation, 
            isEnabledInNavigation, 
            1)
        {
            ShowDocking = false;
        }

        public override void Execute(object sender, EventArgs e)
        {
            IList<Type> types = new List<Type>();
            types.Add(typeof(GermanLanguageAction));

            // Only GermanLanguageAction is in the list, so it is the only action type passed to
            // CheckActions; this call runs before SetLanguage.
            ActionsManager.CheckActions(false, types);

            MainForm.SetLanguage("en");
        }
    }
}
