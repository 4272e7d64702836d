/*
 * Defines a menu group action with no behavior of its own: the constructor only picks an image,
 * and Execute does nothing.
 */
using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Properties;

namespace SyvaRex.Client.Common.Presentation.Actions.Groups
{
    public class CatalogsGroupAction : System.AAction
    {
        /// <summary>
        /// The base receives no parent group, false for all four visibility and enablement flags,
        /// and 999, whatever the caller passes.
        /// </summary>
        public CatalogsGroupAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation)
            : base(actionsManager, null, false, false, false, false, 999)
        {
            // Uses My_Documents_24 only when ComponentsProvider() equals "Krypton"; any other
            // provider gets My_Documents_2.
            Image = NcApplication.ComponentsProvider().Equals("Krypton") ? Resources.My_Documents_24 : Resources.My_Documents_2;
        }

        public override void Execute(object sender, EventArgs e)
        {
        }
    }
}
