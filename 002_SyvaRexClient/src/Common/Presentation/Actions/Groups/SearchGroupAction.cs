/*
 * Defines the group search action by configuring the base action with the search record type.
 */
using System;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.System;

namespace SyvaRex.Client.Common.Presentation.Actions.Groups
{
    // ReSharper disable once InconsistentNaming
    public class SearchGroupAction: AAction
    {
        #region Constructor
        /// <summary>
        /// Tags the base action with EnumRecordActions.Search and passes null as its second
        /// argument; the menu flags and the navigation-enabled flag are passed through.
        /// </summary>
        public SearchGroupAction(AActionsManager actionsManager, 
            bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation) :
            base(actionsManager, null, isVisibleInMenu, isEnabledInMenu, false, isEnabledInNavigation, EnumRecordActions.Search)
        {

        }
        #endregion

        #region Event handlers

        public override void Execute(object sender, EventArgs e)
        {
            
        }
        #endregion
    }
}
