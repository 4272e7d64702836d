/*
 * Builds the main form's menu strip from the actions the current user may use. GetActions fetches
 * the permission list from the server for this application and adds the common actions. Generate
 * walks the sorted map of group actions to their member actions. It adds one top-level item per
 * visible group and one drop-down item per visible action. Each item is wired to its action's
 * Execute, its localized text, its image, its module details and any shortcut. Generate needs a
 * form, so the object must be built with the constructor that takes one.
 */
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Custom;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Controls.Core.Common.Actions;
using SyvaRex.Client.Widgets.Core;
using log4net;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Client.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Client.Common.Utils;
using SyvaRex.Server.Data.Security.DTO;


namespace SyvaRex.Client.Controls.Core.Core.Navigation
{
    public class MsMenuGenerator : AActionsManager, IGenerator
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(MsMenuGenerator));
        /// <summary>
        /// Stays null when the parameterless constructor is used, and Generate calls into it
        /// without a check.
        /// </summary>
        protected IMainForm _Form;

        public MsMenuGenerator()
        {
        }

        public MsMenuGenerator(IMainForm form)
        {
            _Form = form;
        }


        public override void Generate()
        {
            // we need to get the sorted list of all the actions so they will be drawn in the menu in the same order always
            SortedMap<AAction, SortedMap<int, AAction>> sortedActionList = GetSortedMap();



            #region MenuStrip menus
            // The keys are group actions; each value maps an integer to the group's member
            // actions, and the menu items are added in the map's order.
            foreach (KeyValuePair<AAction, SortedMap<int, AAction>> pair in sortedActionList)
            {
                var groupAction = pair.Key;
                if (groupAction.IsVisibleInMenu)
                {
                    var menu = new NcToolStripMenuItem();
                    // The group item is added to the form before it is filled; its drop-down items
                    // are added later through this same object.
                    _Form.AddGroupMenuItem(menu);
                    // The item name is the text after the last dot of the action's ToString, for
                    // example "A.B.FileGroup" gives "FileGroup". With no dot, LastIndexOf returns
                    // -1 and the whole string is used. The same name is also the localization key.
                    var menuItemName = groupAction.ToString().Substring(groupAction.ToString().LastIndexOf(".") + 1);
                    menu.Enabled = groupAction.IsEnabledInMenu;
                    menu.Name = menuItemName;
                    menu.MenuId = menuItemName;
                    menu.ParentMenuId = null;
                    menu.Text = LocalizationManager.GetLocalizedText(menuItemName);

                    foreach (KeyValuePair<int, AAction> innerPair in pair.Value)
                    {
                        var action = innerPair.Value;
                        if (action.IsVisibleInMenu)
                        {
                            var item = new MenuModuleController();
                            // Gives the action its form and its menu item, so Execute can reach
                            // both when the item is clicked.
                            action.MainForm = _Form;
                            action.Component = item;
                            menu.DropDownItems.Add(item);
                            var menuName = action.ToString().Substring(action.ToString().LastIndexOf(".") + 1);
                            item.Name = menuName;
                            item.MenuId = menuName;
                            // Links the item to its group through the group item's Name, which is
                            // the same as the group's MenuId.
                            item.ParentMenuId = menu.Name;
                            item.Text = LocalizationManager.GetLocalizedText(menuName);
                            item.ShowDialog = action.ShowDialog;
                            item.Enabled = action.IsEnabledInMenu;
                            item.Image = action.Image;
                            item.Click += action.Execute;
                            if (action is AModuleAction)
                            {
                                var moduleAction = (AModuleAction) action;
                                // Module details are copied only when a module type is set;
                                // otherwise the item keeps its defaults.
                                if (moduleAction.ModuleType != null)
                                {
                                    item.ModuleType = moduleAction.ModuleType;
                                    item.DtoType = moduleAction.DtoType;
                                    item.RecordsPerPage = moduleAction.RecordsPerPage;
                                }
                            }
                            #region Shortcut
                            // Only the shortcuts listed below are mapped; any other value leaves
                            // the item without shortcut keys.
                            if (action.Shortcut != EnumSystem.Shortcut.None)
                            {
                                if (action.Shortcut == EnumSystem.Shortcut.AltF1)
                                {
                                    item.ShortcutKeys = Keys.F1 | Keys.Alt;
                                    item.ShowShortcutKeys = true;
                                    item.ShortcutKeyDisplayString = "ALT+F1";
                                }
                                else if (action.Shortcut == EnumSystem.Shortcut.AltF2)
                                {
                                    item.ShortcutKeys = Keys.F2 | Keys.Alt;
                                    item.ShowShortcutKeys = true;
                                    item.ShortcutKeyDisplayString = "ALT+F2";
                                }
                                else if (action.Shortcut == EnumSystem.Shortcut.CtrlF)
                                {
                                    item.ShortcutKeys = Keys.F | Keys.Control;
                                    item.ShowShortcutKeys = true;
                                    item.ShortcutKeyDisplayString = "CTRL+F";
                                }
                                else if (action.Shortcut == EnumSystem.Shortcut.F3)
                                {
                                    item.ShortcutKeys = Keys.F3;
                                    item.ShowShortcutKeys = true;
                                    item.ShortcutKeyDisplayString = "F3";
                                }
                                else if (action.Shortcut == EnumSystem.Shortcut.ShiftF3)
                                {
                                    item.ShortcutKeys = Keys.F3 | Keys.Shift;
                                    item.ShowShortcutKeys = true;
                                    item.ShortcutKeyDisplayString = "SHIFT+F3";
                                }
                                else if (action.Shortcut == EnumSystem.Shortcut.CtrlShift0)
                                {
                                    // ShiftKey (16) combined with Space (32) gives 48, the code of
                                    // Keys.D0, so this is Ctrl+Shift+0. Adding LButton (1) or
                                    // RButton (2) below gives D1 or D2.
                                    item.ShortcutKeys = Keys.ShiftKey | Keys.Control | Keys.Shift | Keys.Space;
                                    item.ShowShortcutKeys = true;
                                    item.ShortcutKeyDisplayString = "CTRL+SHIFT+0";
                                }
                                else if (action.Shortcut == EnumSystem.Shortcut.CtrlShift1)
                                {
                                    item.ShortcutKeys = Keys.ShiftKey | Keys.Control | Keys.Shift | Keys.Space | Keys.LButton;
                                    item.ShowShortcutKeys = true;
                                    item.ShortcutKeyDisplayString = "CTRL+SHIFT+1";
                                } 
                                else if (action.Shortcut == EnumSystem.Shortcut.CtrlShift2)
                                {
                                    item.ShortcutKeys = Keys.ShiftKey | Keys.Control | Keys.Shift | Keys.Space | Keys.RButton;
                                    item.ShowShortcutKeys = true;
                                    item.ShortcutKeyDisplayString = "CTRL+SHIFT+2";
                                } 
                                else if (action.Shortcut == EnumSystem.Shortcut.CtrlN)
                                {
                                    item.ShortcutKeys = Keys.N | Keys.Control;
                                    item.ShowShortcutKeys = true;
                                    item.ShortcutKeyDisplayString = "CTRL+N";
                                }
                                else if (action.Shortcut == EnumSystem.Shortcut.CtrlD)
                                {
                                    item.ShortcutKeys = Keys.D | Keys.Control;
                                    item.ShowShortcutKeys = true;
                                    item.ShortcutKeyDisplayString = "CTRL+D";
                                }
                                else if (action.Shortcut == EnumSystem.Shortcut.CtrlShiftE)
                                {
                                    item.ShortcutKeys = Keys.E | Keys.Control | Keys.Shift;
                                    item.ShowShortcutKeys = true;
                                    item.ShortcutKeyDisplayString = "CTRL+SHIFT+E";
                                }
                            }
                            #endregion
                            // The item is stored as its own Tag, so code that only gets the Tag
                            // back still reaches the menu item.
                            item.Tag = item;
                        }
                    }
                }
            }
            #endregion
        }


        public override Dictionary<string, ActionPermissionsDTO> GetActions()
        {
            // The server returns the actions and permissions granted to the current user for this
            // application. The common actions are then added to the same map before it is
            // returned.
            var map = SyvaRex.Client.Common.Remote.GetInstance().GetCurrentUserActionPermissionList((int)EnumApplication.MSApplication);
            AddCommonActionsToActionPermissionList(map);
            return map;
        }
    }
}
