using System.Collections.Generic;
using DevExpress.XtraNavBar;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Actions.Custom;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Controls.Dx.Common.Actions;
using SyvaRex.Client.Controls.Dx.Core.Forms;
using SyvaRex.Client.Widgets.Dx;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Security.DTO;

namespace SyvaRex.Client.Controls.Dx.Core.Navigation
{
    /// <summary>
    /// Fills the navigation bar of the main window with the actions the user may run: a group
    /// per group action and a link per child action that is visible in the navigation, in the
    /// same order as the main menu. A click on a link runs the action as the menu item does.
    /// Without an explorer, Generate makes one, which fills itself through this generator.
    /// </summary>
    public class DxNavigationBarGenerator : AActionsManager, IGenerator
    {
        private readonly IMainForm _Form;
        private DxNavigationBarExplorer _Explorer;

        public DxNavigationBarGenerator(IMainForm form)
        {
            _Form = form;
        }

        public DxNavigationBarGenerator(IMainForm form, DxNavigationBarExplorer explorer)
        {
            _Form = form;
            _Explorer = explorer;
        }

        /// <summary>
        /// The navigation bar this generator filled.
        /// </summary>
        public DxNavigationBarExplorer Explorer
        {
            get { return _Explorer; }
        }

        public override void Generate()
        {
            if (_Explorer == null)
            {
                _Explorer = new DxNavigationBarExplorer(_Form);
                return;
            }

            SortedMap<AAction, SortedMap<int, AAction>> treeMap = GetSortedMap();
            foreach (var treeMapEntry in treeMap)
            {
                AAction groupAction = treeMapEntry.Key;
                if (!groupAction.IsVisibleInNavigation)
                {
                    continue;
                }
                string groupName = GetName(groupAction);
                NcNavBarGroup group = new NcNavBarGroup();
                group.Name = groupName;
                group.NavigationBarId = groupName;
                group.ParentNavigationBarId = null;
                group.Caption = LocalizationManager.GetLocalizedText(groupName);
                group.Expanded = true;
                bool hasLinks = false;

                foreach (var childEntry in (SortedList<int, AAction>)treeMapEntry.Value)
                {
                    AAction childAction = childEntry.Value;
                    if (!childAction.IsVisibleInNavigation)
                    {
                        continue;
                    }
                    string itemName = GetName(childAction);
                    DxNavigationModuleControler item = new DxNavigationModuleControler(LocalizationManager.GetLocalizedText(itemName));
                    ((IModuleController)item).Name = itemName;
                    item.MenuId = itemName;
                    item.ParentMenuId = groupName;
                    item.ShowDialog = childAction.ShowDialog;
                    item.Enabled = childAction.IsEnabledInNavigation;
                    item.SmallImage = childAction.Image;
                    item.Action = childAction;
                    item.Tag = item;
                    AModuleAction moduleAction = childAction as AModuleAction;
                    if (moduleAction != null && moduleAction.ModuleType != null)
                    {
                        item.ModuleType = moduleAction.ModuleType;
                        item.DtoType = moduleAction.DtoType;
                        item.RecordsPerPage = moduleAction.RecordsPerPage;
                    }
                    // The action keeps the menu item as its component (which enables and checks
                    // it); the link only runs the action.
                    if (childAction.MainForm == null)
                    {
                        childAction.MainForm = _Form;
                    }
                    AAction action = childAction;
                    item.LinkClicked += delegate(object sender, NavBarLinkEventArgs e)
                                            {
                                                action.Execute(sender, new NcNavBarLinkEventArgs(e.Link));
                                            };
                    _Explorer.AddChildLink(item);
                    group.ItemLinks.Add(item);
                    hasLinks = true;
                }
                if (hasLinks)
                {
                    _Explorer.AddGroupLink(group);
                }
            }
        }

        /// <summary>
        /// The text after the last '.' of the action's name, as the main menu names its items.
        /// </summary>
        private static string GetName(AAction action)
        {
            string name = action.ToString();
            return name.Substring(name.LastIndexOf(".") + 1);
        }

        /// <summary>
        /// The current user's permitted actions, with the common actions added.
        /// </summary>
        public override Dictionary<string, ActionPermissionsDTO> GetActions()
        {
            Dictionary<string, ActionPermissionsDTO> actionPermissionList = Remote.GetInstance().GetCurrentUserActionPermissionList(2);
            AddCommonActionsToActionPermissionList(actionPermissionList);
            return actionPermissionList;
        }
    }
}
