/*
 * Builds a two-level navigation TreeView from the sorted action map. Each group action that is
 * visible and enabled in navigation becomes a root node, and each of its visible, enabled children
 * becomes a child node. Node names are the text after the last dot of the action's ToString, and
 * captions are localized from that name. Child actions are linked to the main form and their node,
 * and module actions also copy their module settings onto the node.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Actions.Custom;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Controls.Core.Common.Actions;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Security.DTO;

namespace SyvaRex.Client.Controls.Core.Core.Navigation {
    /**
     * Generates the navigation menus dinamically
     */
    public class NavigationTreeViewBuilder : AActionsManager {
        /// <summary>
        /// This main form is handed to each child action that receives a node.
        /// </summary>
        protected IMainForm _Form;
        private static readonly ILog _Log = LogManager.GetLogger(typeof(NavigationTreeViewBuilder));

        public NavigationTreeViewBuilder(IMainForm form) {
            _Form = form;
        }

        public void Generate(TreeView treeView) {
            // The outer map is keyed by group action, and each value holds that group's child
            // actions keyed by an int; both levels are walked in sorted key order through
            // SortedList casts.
            SortedMap<SyvaRex.Client.Common.Presentation.Actions.System.AAction, SortedMap<int, SyvaRex.Client.Common.Presentation.Actions.System.AAction>> map = GetSortedMap();
            // Repainting is suspended until EndUpdate, so the nodes added in the loop are drawn
            // only once.
            treeView.BeginUpdate();
            TreeNode parentNode = null;

            foreach(KeyValuePair<SyvaRex.Client.Common.Presentation.Actions.System.AAction, SortedMap<int, SyvaRex.Client.Common.Presentation.Actions.System.AAction>> pair in (SortedList<SyvaRex.Client.Common.Presentation.Actions.System.AAction, SortedMap<int, SyvaRex.Client.Common.Presentation.Actions.System.AAction>>) map) {
                SyvaRex.Client.Common.Presentation.Actions.System.AAction groupAction = pair.Key;
                // A group that is hidden or disabled in navigation is skipped together with all of
                // its children.
                if(groupAction.IsVisibleInNavigation && groupAction.IsEnabledInNavigation) {
                    TreeMenuModuleController parentModule = new TreeMenuModuleController();
                    // The name is the text after the last dot, so "A.B.FileGroupAction" gives
                    // "FileGroupAction". With no dot, LastIndexOf returns -1 and the whole string
                    // is kept. The same name serves as the localization key.
                    string parentName = groupAction.ToString().Substring(groupAction.ToString().LastIndexOf(".") + 1, groupAction.ToString().Length - groupAction.ToString().LastIndexOf(".") - 1);
                    parentModule.Name = parentName;
                    parentModule.MenuId = parentName;
                    parentModule.ParentMenuId = null;
                    parentModule.Text = LocalizationManager.GetLocalizedText(parentName);
                    treeView.Nodes.Add(parentModule);
                    parentNode = parentModule;

                    foreach(KeyValuePair<int, SyvaRex.Client.Common.Presentation.Actions.System.AAction> pair1 in (SortedList<int, SyvaRex.Client.Common.Presentation.Actions.System.AAction>) pair.Value) {
                        SyvaRex.Client.Common.Presentation.Actions.System.AAction childAction = pair1.Value;
                        if(childAction.IsVisibleInNavigation && childAction.IsEnabledInNavigation) {
                            TreeMenuModuleController childModule = new TreeMenuModuleController();
                            childAction.MainForm = _Form;
                            childAction.Component = childModule;

                            // The node must be added before ParentMenuId is set, because
                            // childModule.Parent stays null until this Add and the lines below
                            // read Parent.Name.
                            parentNode.Nodes.Add(childModule);
                            string moduleName = childAction.ToString().Substring(childAction.ToString().LastIndexOf(".") + 1, childAction.ToString().Length - childAction.ToString().LastIndexOf(".") - 1);
                            childModule.Name = moduleName;
                            childModule.MenuId = moduleName;
                            childModule.ParentMenuId = childModule.Parent.Name;
                            childModule.Text = LocalizationManager.GetLocalizedText(moduleName);

                            childModule.ShowDialog = childAction.ShowDialog;


                            // Only module actions with a non-null ModuleType copy their module
                            // type, DTO type and records per page onto the node; other actions
                            // leave those unset.
                            if (childAction is SyvaRex.Client.Common.Presentation.Actions.Custom.AModuleAction) {
                                SyvaRex.Client.Common.Presentation.Actions.Custom.AModuleAction auxAction = (SyvaRex.Client.Common.Presentation.Actions.Custom.AModuleAction)childAction;
                                if (auxAction.ModuleType != null) {
                                    childModule.ModuleType = auxAction.ModuleType;
                                    childModule.DtoType = auxAction.DtoType;
                                    childModule.RecordsPerPage = auxAction.RecordsPerPage;
                                }
                            }

                            // The node's Tag refers to the node itself, and Action links the node
                            // back to the action whose Component it already is.
                            childModule.Tag = childModule;
                            childModule.Action = childAction;
                        }
                    }
                }
            }
            treeView.EndUpdate();
        }

        public override Dictionary<string, ActionPermissionsDTO> GetActions() {
            // The current user's permission list is fetched from the remote service by passing the
            // ActionMenu.BOTH value.
            return SyvaRex.Client.Common.Remote.GetInstance().GetCurrentUserActionPermissionList((int) AAction.ActionMenu.BOTH);
        }
    }
}
