/*
 * Builds the main form's DevExpress bar menu from the action tree that GetSortedMap returns. Each
 * visible root action becomes a submenu, and each visible child action becomes an item linked
 * inside that submenu. Names and menu ids come from the last dot-separated part of the action's
 * ToString, and captions come from localizing that name. Each child action receives the form and
 * its item. The item takes the action's enabled state, image, dialog flag, module data and
 * shortcut, and a click runs the action's Execute. GetActions fetches the current user's action
 * permissions from the remote service and adds the common actions to them.
 */
using DevExpress.XtraBars;
using SyvaRex.Client.Common;
using SyvaRex.Client.Widgets.Dx;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Controls.Dx.Common.Actions;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Actions.Custom;
using log4net;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Security.DTO;
using System.Collections.Generic;

namespace SyvaRex.Client.Controls.Dx.Core.Navigation
{
    /// <summary>
    /// Creates controllers, which defines the user navigation. 
    ///     For example when button is pressed, it opens a New Form. 
    ///     
    /// Controllers are in turn sorted into a tree structure, where the root tree is for example the "File" menu item.
    /// </summary>
    public class DxMenuGenerator : AActionsManager, IGenerator
    {
        /// <summary>
        /// Set only by the form constructor. After the parameterless constructor it stays null, and
        /// Generate then fails at the first AddGroupMenuItem call.
        /// </summary>
        protected IMainForm _Form;

        static readonly ILog _Log = LogManager.GetLogger(typeof(DxMenuGenerator));

        public DxMenuGenerator()
        {
        }

        /// <summary>
        /// The form must implement IMainForm, or this cast throws InvalidCastException.
        /// </summary>
        public DxMenuGenerator(System.Windows.Forms.Form form)
        {
            _Form = (IMainForm)form;
        }

        /// <summary>
        /// Merges tree Model, and definition
        /// Creates Controllers, which defines the user navigation. 
        /// For example when button is pressed, it opens a New Form. 
        /// Controllers are in turn sorted into a tree structure, where the root tree is for example
        /// the "File" menu item.
        /// </summary>
        public override void Generate()
        {
            // Each key is a root action, and each value holds that root's child actions keyed by
            // an integer.
            SortedMap<AAction, SortedMap<int, AAction>> treeMap = GetSortedMap();

            foreach (var treeMapEntry in treeMap)
            {
                AAction rootTreeAction = treeMapEntry.Key;

                // A hidden root skips its whole subtree, so none of its children get menu items,
                // even visible ones.
                if (rootTreeAction.IsVisibleInMenu == false)
                    continue;

                BarItem groupMenuItem = new NcMenuBarSubItem();
                // The submenu is handed to the form first and its name, caption and enabled state
                // are filled in afterwards.
                _Form.AddGroupMenuItem(groupMenuItem);

                // Takes the text after the last dot. For example, "Menu.File" has length 9 and its
                // dot is at index 4, so this gives Substring(5, 9 - 4 - 1) = "File". With no dot,
                // LastIndexOf gives -1 and the whole string is kept.
                string tempName = rootTreeAction.ToString().Substring(rootTreeAction.ToString().LastIndexOf(".") + 1,
                                                                      rootTreeAction.ToString().Length - rootTreeAction.ToString().LastIndexOf(".") - 1);
                groupMenuItem.Enabled = rootTreeAction.IsEnabledInMenu;
                groupMenuItem.Name = tempName;
                ((NcMenuBarSubItem)groupMenuItem).MenuId = tempName;
                ((NcMenuBarSubItem)groupMenuItem).ParentMenuId = null;
                // The localization key is the same short name used for Name and MenuId.
                groupMenuItem.Caption = LocalizationManager.GetLocalizedText(tempName);

                #region Generate for each treeMapEntry value


                // Each value must be a SortedList<int, AAction> at run time, or this cast throws.
                // Children are therefore visited, and linked into the submenu, in ascending key
                // order.
                foreach (var subTreeEntry in (SortedList<int, AAction>)treeMapEntry.Value)
                {
                    AAction subTreeAction = subTreeEntry.Value;

                    if (subTreeAction.IsVisibleInMenu == false)
                        continue;

                    BarItem subTreeModuleController;

                    // Only the two language-switch actions get a checkable item; every other child
                    // gets a DxMenuModuleController.
                    if(subTreeAction is GermanLanguageAction || subTreeAction is DefaultLanguageAction)
                        subTreeModuleController = new CheckableDxMenuNavigationController();
                    else
                        subTreeModuleController = new DxMenuModuleController();

                    // The action is given its form and the item that shows it before the item
                    // itself is configured.
                    subTreeAction.MainForm = _Form;
                    subTreeAction.Component = subTreeModuleController;

                    // The same last-segment rule as the submenu gives the item's name, MenuId and
                    // localization key. ParentMenuId ties the item to its submenu by the submenu's
                    // name.
                    string menuItemName = subTreeAction.ToString().Substring(subTreeAction.ToString().LastIndexOf(".") + 1,
                                                                          subTreeAction.ToString().Length - subTreeAction.ToString().LastIndexOf(".") - 1);
                    subTreeModuleController.Name = menuItemName;
                    ((IModuleController)subTreeModuleController).MenuId = menuItemName;
                    ((IModuleController)subTreeModuleController).ParentMenuId = groupMenuItem.Name;
                    subTreeModuleController.Caption = LocalizationManager.GetLocalizedText(menuItemName);
                    ((IModuleController)subTreeModuleController).ShowDialog = subTreeAction.ShowDialog;
                    subTreeModuleController.Enabled = subTreeAction.IsEnabledInMenu;
                    // The item's glyph is taken directly from the action's Image property.
                    subTreeModuleController.Glyph = subTreeAction.Image;

                    // Module, DTO type and page size are copied only for module actions whose
                    // ModuleType is set. Other items keep the controller's own values.
                    if (subTreeAction is AModuleAction)
                    {
                        AModuleAction actionWithModule = (AModuleAction)subTreeAction;

                        if (actionWithModule.ModuleType !=  null)
                        {
                            ((IModuleController)subTreeModuleController).ModuleType = actionWithModule.ModuleType;
                            ((IModuleController)subTreeModuleController).DtoType = actionWithModule.DtoType;
                            ((IModuleController)subTreeModuleController).RecordsPerPage = actionWithModule.RecordsPerPage;
                        }
                    }
    
                    // The item is registered with the form as a child item, and the
                    // LinksPersistInfo entry below places it inside its submenu.
                    _Form.AddChildMenuItem(subTreeModuleController);

                    // With beginGroup false, no separator is drawn before any item in a submenu.
                    bool beginGroup = false;

                    ((BarLinkContainerItem)(NcMenuBarSubItem)groupMenuItem).LinksPersistInfo.Add(new LinkPersistInfo(subTreeModuleController, beginGroup));
    
                    // Each item is new on every pass, so it gets exactly one ItemClick handler
                    // running the action's Execute. The item also keeps the action for later use.
                    if (subTreeModuleController is DxMenuModuleController)
                    {
                        ((DxMenuModuleController)subTreeModuleController).ItemClick += subTreeAction.Execute;
                        ((DxMenuModuleController)subTreeModuleController).Action = subTreeAction;
                    }
                    else if (subTreeModuleController is CheckableDxMenuNavigationController)
                    {
                        ((CheckableDxMenuNavigationController)subTreeModuleController).ItemClick += subTreeAction.Execute;
                        ((CheckableDxMenuNavigationController)subTreeModuleController).Action = subTreeAction;
                    }
                    else if (subTreeModuleController is NcBarItem)
                    {
                        ((NcBarItem)subTreeModuleController).ItemClick += subTreeAction.Execute;
                        ((NcBarItem)subTreeModuleController).Action = subTreeAction;
                    }

                    // Each listed shortcut maps to the WinForms Shortcut of the same name. NONE,
                    // and any value not listed here, leave ItemShortcut unset.
                    if (subTreeAction.Shortcut != SyvaRex.Client.Common.Presentation.Enumerations.EnumSystem.Shortcut.NONE)
                    {
                        if (subTreeAction.Shortcut == SyvaRex.Client.Common.Presentation.Enumerations.EnumSystem.Shortcut.AltF1)
                        {
                            subTreeModuleController.ItemShortcut = new BarShortcut(System.Windows.Forms.Shortcut.AltF1);
                        }
                        else if (subTreeAction.Shortcut == SyvaRex.Client.Common.Presentation.Enumerations.EnumSystem.Shortcut.AltF2)
                        {
                            subTreeModuleController.ItemShortcut = new BarShortcut(System.Windows.Forms.Shortcut.AltF2);
                        }
                        else if (subTreeAction.Shortcut == SyvaRex.Client.Common.Presentation.Enumerations.EnumSystem.Shortcut.CtrlF)
                        {
                            subTreeModuleController.ItemShortcut = new BarShortcut(System.Windows.Forms.Shortcut.CtrlF);
                        }
                        else if (subTreeAction.Shortcut == SyvaRex.Client.Common.Presentation.Enumerations.EnumSystem.Shortcut.F3)
                        {
                            subTreeModuleController.ItemShortcut = new BarShortcut(System.Windows.Forms.Shortcut.F3);
                        }
                        else if (subTreeAction.Shortcut == SyvaRex.Client.Common.Presentation.Enumerations.EnumSystem.Shortcut.ShiftF3)
                        {
                            subTreeModuleController.ItemShortcut = new BarShortcut(System.Windows.Forms.Shortcut.ShiftF3);
                        }
                        else if (subTreeAction.Shortcut == SyvaRex.Client.Common.Presentation.Enumerations.EnumSystem.Shortcut.CtrlShift0)
                        {
                            subTreeModuleController.ItemShortcut = new BarShortcut(System.Windows.Forms.Shortcut.CtrlShift0);
                        }
                        else if (subTreeAction.Shortcut == SyvaRex.Client.Common.Presentation.Enumerations.EnumSystem.Shortcut.CtrlShift1)
                        {
                            subTreeModuleController.ItemShortcut = new BarShortcut(System.Windows.Forms.Shortcut.CtrlShift1);
                        }
                        else if (subTreeAction.Shortcut == SyvaRex.Client.Common.Presentation.Enumerations.EnumSystem.Shortcut.CtrlShift2)
                        {
                            subTreeModuleController.ItemShortcut = new BarShortcut(System.Windows.Forms.Shortcut.CtrlShift2);
                        }
                        else if (subTreeAction.Shortcut == SyvaRex.Client.Common.Presentation.Enumerations.EnumSystem.Shortcut.CtrlN)
                        {
                            subTreeModuleController.ItemShortcut = new BarShortcut(System.Windows.Forms.Shortcut.CtrlN);
                        }
                        else if (subTreeAction.Shortcut == SyvaRex.Client.Common.Presentation.Enumerations.EnumSystem.Shortcut.CtrlD)
                        {
                            subTreeModuleController.ItemShortcut = new BarShortcut(System.Windows.Forms.Shortcut.CtrlD);
                        }
                        else if (subTreeAction.Shortcut == SyvaRex.Client.Common.Presentation.Enumerations.EnumSystem.Shortcut.CtrlShiftE)
                        {
                            subTreeModuleController.ItemShortcut = new BarShortcut(System.Windows.Forms.Shortcut.CtrlShiftE);
                        }
                    }

                    // The item's Tag refers to the item itself.
                    subTreeModuleController.Tag = subTreeModuleController;
                }
                #endregion
            }
        }

        /// <summary>
        /// The permission map fetched from the remote service is changed in place by
        /// AddCommonActionsToActionPermissionList and then returned.
        /// </summary>
        public override Dictionary<string, ActionPermissionsDTO> GetActions()
        {
            Dictionary<string, ActionPermissionsDTO> actionPermissionList = Remote.GetInstance().GetCurrentUserActionPermissionList(2);

            AddCommonActionsToActionPermissionList(actionPermissionList);

            return actionPermissionList;
        }
    }
}
