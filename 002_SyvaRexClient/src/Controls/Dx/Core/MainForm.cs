using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTabbedMdi;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Core.Find;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Actions.Custom;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Common.Security.Forms;
using SyvaRex.Client.Controls.Core.Core.Forms;
using SyvaRex.Client.Controls.Core.Core.Navigation;
using SyvaRex.Client.Controls.Dx.Common.Actions;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Client.Controls.Dx.Core.Forms;
using SyvaRex.Client.Controls.Dx.Core.Navigation;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Client.Controls.Dx.Core
{
    /// <summary>
    /// The main window of the DevExpress suite: an MDI container whose module forms open as tabs,
    /// with the main menu of the actions the user may run, the record toolbar that acts on the
    /// active module, the navigation bar (and, when the user wants it, the navigation tree) on
    /// the left, the full-text search toolbar when the application shows it, and a status bar with
    /// the logged user. The main presenter drives it: it registers the modules, actions and
    /// toolbars, shows the explorers and handles the settings, password and language actions.
    /// </summary>
    public class MainForm : XtraForm, IMainForm, IHibernateSearchForm
    {
        private const int ExplorerWidth = 220;

        /// <summary>
        /// The record actions of the toolbar, performed on the active module by these keys.
        /// </summary>
        private static readonly string[] RecordActionKeys =
            {
                "RefreshData", "AddRecord", "EditRecord", "CopyRecord", "DeleteRecord", "Preview", "Print", "Export",
                "ResetGridLayout"
            };

        private IContainer components;
        private BarManager _BarManager;
        private Bar _MainMenuBar;
        private Bar _RecordToolBar;
        private Bar _StatusBar;
        private Bar _SearchBar;
        private BarStaticItem _LoggedUserStatusItem;
        private BarEditItem _SearchTextItem;
        private BarEditItem _SearchModuleItem;
        private RepositoryItemComboBox _SearchModuleRepositoryItem;
        private BarButtonItem _SearchButtonItem;
        private BarDockControl _BarDockControlTop;
        private BarDockControl _BarDockControlBottom;
        private BarDockControl _BarDockControlLeft;
        private BarDockControl _BarDockControlRight;
        private DockManager _DockManager;
        private XtraTabbedMdiManager _TabbedMdiManager;

        private readonly List<IModuleController> _SearchModules = new List<IModuleController>();
        private readonly MainFormManager _MainFormManager = new MainFormManager();
        private readonly IMainPresenter _MainPresenter;
        private DxMenuGenerator _MenuGenerator;

        #region Events

        public event EventHandler RaiseSaveApplicationSettings;
        public event EventHandler RaiseCancelApplicationSettings;
        public event EventHandler RaiseSaveUserSettings;
        public event EventHandler RaiseCancelUserSettings;
        public event EventHandler RaiseHibernateSearch;
        public event EventHandler SearchModuleComboChanged;

        #endregion

        #region Constructor and designer

        public MainForm()
        {
            InitializeComponent();
            _MainPresenter = ANcFactory.Instance().CreateMainPresenter(this);
            _MainPresenter.Initialize();
        }

        private void InitializeComponent()
        {
            components = new Container();
            _BarManager = new BarManager(components);
            _MainMenuBar = new Bar();
            _RecordToolBar = new Bar();
            _StatusBar = new Bar();
            _LoggedUserStatusItem = new BarStaticItem();
            _BarDockControlTop = new BarDockControl();
            _BarDockControlBottom = new BarDockControl();
            _BarDockControlLeft = new BarDockControl();
            _BarDockControlRight = new BarDockControl();
            _DockManager = new DockManager(components);
            _TabbedMdiManager = new XtraTabbedMdiManager(components);
            ((ISupportInitialize)_BarManager).BeginInit();
            ((ISupportInitialize)_DockManager).BeginInit();
            ((ISupportInitialize)_TabbedMdiManager).BeginInit();
            SuspendLayout();
            // _BarManager
            _BarManager.Bars.AddRange(new[] { _MainMenuBar, _RecordToolBar, _StatusBar });
            _BarManager.DockControls.Add(_BarDockControlTop);
            _BarManager.DockControls.Add(_BarDockControlBottom);
            _BarManager.DockControls.Add(_BarDockControlLeft);
            _BarManager.DockControls.Add(_BarDockControlRight);
            _BarManager.DockManager = _DockManager;
            _BarManager.Form = this;
            _BarManager.Items.Add(_LoggedUserStatusItem);
            _BarManager.MainMenu = _MainMenuBar;
            _BarManager.StatusBar = _StatusBar;
            // _MainMenuBar
            _MainMenuBar.BarName = "Main menu";
            _MainMenuBar.DockStyle = BarDockStyle.Top;
            _MainMenuBar.DockRow = 0;
            _MainMenuBar.OptionsBar.UseWholeRow = true;
            _MainMenuBar.OptionsBar.DrawDragBorder = false;
            _MainMenuBar.Text = "Main menu";
            // _RecordToolBar
            _RecordToolBar.BarName = ToolbarBarItemDescription.MainMenu;
            _RecordToolBar.DockStyle = BarDockStyle.Top;
            _RecordToolBar.DockRow = 1;
            _RecordToolBar.Text = "Records";
            // _StatusBar
            _StatusBar.BarName = "Status bar";
            _StatusBar.CanDockStyle = BarCanDockStyle.Bottom;
            _StatusBar.DockStyle = BarDockStyle.Bottom;
            _StatusBar.OptionsBar.UseWholeRow = true;
            _StatusBar.OptionsBar.DrawDragBorder = false;
            _StatusBar.LinksPersistInfo.Add(new LinkPersistInfo(_LoggedUserStatusItem));
            _StatusBar.Text = "Status bar";
            _LoggedUserStatusItem.Name = "_LoggedUserStatusItem";
            _LoggedUserStatusItem.Border = BorderStyles.NoBorder;
            _LoggedUserStatusItem.TextAlignment = StringAlignment.Near;
            // dock controls
            _BarDockControlTop.Dock = DockStyle.Top;
            _BarDockControlBottom.Dock = DockStyle.Bottom;
            _BarDockControlLeft.Dock = DockStyle.Left;
            _BarDockControlRight.Dock = DockStyle.Right;
            // _DockManager, _TabbedMdiManager
            _DockManager.Form = this;
            _TabbedMdiManager.MdiParent = this;
            // MainForm
            ClientSize = new Size(1024, 700);
            Controls.Add(_BarDockControlLeft);
            Controls.Add(_BarDockControlRight);
            Controls.Add(_BarDockControlBottom);
            Controls.Add(_BarDockControlTop);
            IsMdiContainer = true;
            Name = "MainForm";
            StartPosition = FormStartPosition.CenterScreen;
            WindowState = FormWindowState.Maximized;
            ((ISupportInitialize)_BarManager).EndInit();
            ((ISupportInitialize)_DockManager).EndInit();
            ((ISupportInitialize)_TabbedMdiManager).EndInit();
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Registration

        /// <summary>
        /// Builds the main menu from the actions the user may run; its items are the module
        /// controllers, which become the application's modules (those with a DTO type can also be
        /// searched by the search toolbar).
        /// </summary>
        public void RegisterModules()
        {
            _MenuGenerator = new DxMenuGenerator(this);
            NcApplicationContext.MenuManager = _MenuGenerator;
            _MenuGenerator.Generate();

            foreach (var groupEntry in AActionsManager.SortedGroupActionsToChildrenActionsMap)
            {
                foreach (var childEntry in (SortedList<int, AAction>)groupEntry.Value)
                {
                    IModuleController controller = childEntry.Value.Component as IModuleController;
                    if (controller == null || !(childEntry.Value is AModuleAction) || controller.MenuId == null)
                    {
                        continue;
                    }
                    if (NcApplication.GetModule(controller.MenuId) == null)
                    {
                        NcApplication.AddApplicationModule(controller.MenuId, controller);
                    }
                    if (controller.DtoType != null && !NcApplication.SearchableApplicationModules.ContainsKey(controller.MenuId))
                    {
                        NcApplication.AddSearhableApplicationModule(controller.MenuId, controller);
                    }
                }
            }
        }

        /// <summary>
        /// Find, find next and find previous search the table of the active module.
        /// </summary>
        public void RegisterActions()
        {
            FindAction findAction = NcApplicationContext.MenuManager.GetAction(typeof(FindAction)) as FindAction;
            if (findAction != null)
            {
                findAction.RaiseFind += OnFind;
            }
            FindNextAction findNextAction = NcApplicationContext.MenuManager.GetAction(typeof(FindNextAction)) as FindNextAction;
            if (findNextAction != null)
            {
                findNextAction.RaiseFindNext += OnFindNext;
            }
            FindPreviousAction findPreviousAction =
                NcApplicationContext.MenuManager.GetAction(typeof(FindPreviousAction)) as FindPreviousAction;
            if (findPreviousAction != null)
            {
                findPreviousAction.RaiseFindPrevious += OnFindPrevious;
            }
            // Until a module is opened there is no table to search or edit.
            NcApplicationContext.MenuManager.RegisterSearchableMenuActions(false);
            NcApplicationContext.MenuManager.RegisterCrudMenuActions(false);
        }

        /// <summary>
        /// The record toolbar: each button performs its action on the active module and shows
        /// only while that module supports it.
        /// </summary>
        public void RegisterToolbars()
        {
            foreach (string key in RecordActionKeys)
            {
                BarButtonItem item = new BarButtonItem();
                item.Name = "_" + key + "Item";
                item.Caption = LocalizationManager.GetLocalizedText(key);
                item.Glyph = GetRecordActionImage(key);
                _BarManager.Items.Add(item);
                _RecordToolBar.LinksPersistInfo.Add(new LinkPersistInfo(item));
                new DxToolbarActionListener(item, key);
            }
            new DxToolbarBarListener(_RecordToolBar, ToolbarBarItemDescription.MainMenu);
            DisableToolStripItems();
        }

        private static Image GetRecordActionImage(string key)
        {
            switch (key)
            {
                case "AddRecord":
                    return Properties.Resources.grey_add_16;
                case "EditRecord":
                    return Properties.Resources.grey_edit_16;
                case "DeleteRecord":
                    return Properties.Resources.grey_delete_24;
                case "Export":
                    return Properties.Resources.File_Excel;
                case "Preview":
                    return Properties.Resources.grey_zoom_16;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The record toolbar stays disabled while no module is open.
        /// </summary>
        public void DisableToolStripItems()
        {
            foreach (LinkPersistInfo info in _RecordToolBar.LinksPersistInfo)
            {
                info.Item.Enabled = false;
            }
        }

        public void AddGroupMenuItem(Component item)
        {
            BarItem barItem = (BarItem)item;
            _BarManager.Items.Add(barItem);
            _MainMenuBar.LinksPersistInfo.Add(new LinkPersistInfo(barItem));
        }

        public void AddChildMenuItem(Component item)
        {
            _BarManager.Items.Add((BarItem)item);
        }

        public Control ContainerPanel
        {
            get { return this; }
        }

        #endregion

        #region Modules and explorers

        public void ShowDefaultModule()
        {
            _MainPresenter.ShowDefaultModule();
        }

        public void ShowDefaultModule(IModuleController module, Image image)
        {
            ModuleManager.ShowModule(module, ContainerPanel, true, image);
        }

        /// <summary>
        /// The navigation tree of the actions, docked on the left.
        /// </summary>
        public void ShowSolutionExplorer()
        {
            TreeView treeView = new TreeView();
            treeView.Dock = DockStyle.Fill;
            treeView.Name = "_NavigationTreeView";
            new NavigationTreeViewBuilder(this).Generate(treeView);
            DockPanel panel = _DockManager.AddPanel(DockingStyle.Left);
            panel.Name = "_SolutionExplorerPanel";
            panel.Width = ExplorerWidth;
            panel.Text = LocalizationManager.GetLocalizedText("SolutionExplorer");
            panel.Controls.Add(treeView);
            KeepMdiClientInFront();
        }

        /// <summary>
        /// The navigation bar of the actions, docked on the left.
        /// </summary>
        public void ShowNavigationBarExplorer()
        {
            DxNavigationBarExplorer explorer = new DxNavigationBarExplorer(this);
            explorer.Dock = DockStyle.Fill;
            DockPanel panel = _DockManager.AddPanel(DockingStyle.Left);
            panel.Name = "_NavigationBarPanel";
            panel.Width = ExplorerWidth;
            panel.Text = explorer.Text;
            panel.Controls.Add(explorer);
            KeepMdiClientInFront();
        }

        /// <summary>
        /// The module area fills what the docked panels leave; docking puts the front-most
        /// control last, so the MDI area must stay in front of the panels.
        /// </summary>
        private void KeepMdiClientInFront()
        {
            foreach (Control control in Controls)
            {
                if (control is MdiClient)
                {
                    control.BringToFront();
                }
            }
        }

        /// <summary>
        /// The welcome page of the application as a tab.
        /// </summary>
        public void ShowBrowser()
        {
            WebBrowserForm browser = new WebBrowserForm(new Uri(NcApplication.GetWelcomePageURL()));
            browser.MdiParent = this;
            browser.Text = LocalizationManager.GetLocalizedText(NcResx.WelcomeTitle);
            browser.Show();
        }

        /// <summary>
        /// Minimises the open modules.
        /// </summary>
        public void ShowDesktop()
        {
            foreach (Form child in MdiChildren)
            {
                child.WindowState = FormWindowState.Minimized;
            }
        }

        #endregion

        #region Find

        private void OnFind(object sender, EventArgs e)
        {
            SearchManager searchManager = SearchManager.ActiveSearchManager;
            if (searchManager != null)
            {
                searchManager.ShowSearchDialog();
            }
        }

        private void OnFindNext(object sender, EventArgs e)
        {
            SearchManager searchManager = SearchManager.ActiveSearchManager;
            if (searchManager != null)
            {
                searchManager.FindNext();
            }
        }

        private void OnFindPrevious(object sender, EventArgs e)
        {
            SearchManager searchManager = SearchManager.ActiveSearchManager;
            if (searchManager != null)
            {
                searchManager.FindPrevious();
            }
        }

        #endregion

        #region Full-text search toolbar

        /// <summary>
        /// The toolbar of the full-text search: the text, the module to search (the searchable
        /// modules; the active one is chosen when the user switches modules) and Search.
        /// </summary>
        public HibernateSearchManager ShowSearchToolbar()
        {
            _SearchBar = new Bar(_BarManager, "Search");
            _SearchBar.DockStyle = BarDockStyle.Top;
            _SearchBar.DockRow = 2;
            _SearchBar.Text = LocalizationManager.GetLocalizedText(NcResx.GeneralSearch);

            RepositoryItemTextEdit textRepositoryItem = new RepositoryItemTextEdit();
            _BarManager.RepositoryItems.Add(textRepositoryItem);
            _SearchTextItem = new BarEditItem();
            _SearchTextItem.Name = "_SearchTextItem";
            _SearchTextItem.Caption = LocalizationManager.GetLocalizedText(NcResx.SearchString);
            _SearchTextItem.Edit = textRepositoryItem;
            _SearchTextItem.Width = 200;

            _SearchModuleRepositoryItem = new RepositoryItemComboBox();
            _SearchModuleRepositoryItem.TextEditStyle = TextEditStyles.DisableTextEditor;
            _BarManager.RepositoryItems.Add(_SearchModuleRepositoryItem);
            _SearchModules.Clear();
            foreach (IModuleController module in NcApplication.SearchableApplicationModules.Values)
            {
                _SearchModules.Add(module);
                _SearchModuleRepositoryItem.Items.Add(GetModuleCaption(module));
            }
            _SearchModuleItem = new BarEditItem();
            _SearchModuleItem.Name = "_SearchModuleItem";
            _SearchModuleItem.Edit = _SearchModuleRepositoryItem;
            _SearchModuleItem.Width = 160;
            _SearchModuleItem.EditValueChanged += delegate(object sender, EventArgs e)
                                                      {
                                                          if (SearchModuleComboChanged != null) SearchModuleComboChanged(sender, e);
                                                      };

            _SearchButtonItem = new BarButtonItem();
            _SearchButtonItem.Name = "_SearchButtonItem";
            _SearchButtonItem.Caption = LocalizationManager.GetLocalizedText(NcResx.Search);
            _SearchButtonItem.Glyph = Properties.Resources.magnifier;
            _SearchButtonItem.ItemClick += delegate(object sender, ItemClickEventArgs e)
                                               {
                                                   ExceptionEventHandler.Run(RaiseHibernateSearch, sender, e);
                                               };

            _BarManager.Items.Add(_SearchTextItem);
            _BarManager.Items.Add(_SearchModuleItem);
            _BarManager.Items.Add(_SearchButtonItem);
            _SearchBar.LinksPersistInfo.Add(new LinkPersistInfo(_SearchTextItem));
            _SearchBar.LinksPersistInfo.Add(new LinkPersistInfo(_SearchModuleItem));
            _SearchBar.LinksPersistInfo.Add(new LinkPersistInfo(_SearchButtonItem));
            _BarManager.Bars.Add(_SearchBar);

            return new HibernateSearchManager(this);
        }

        private static string GetModuleCaption(IModuleController module)
        {
            return module.Action == null ? module.MenuId : LocalizationManager.GetLocalizedText(module.MenuId);
        }

        public string TestToSearch
        {
            get { return _SearchTextItem == null || _SearchTextItem.EditValue == null ? string.Empty : _SearchTextItem.EditValue.ToString(); }
            set
            {
                if (_SearchTextItem != null)
                {
                    _SearchTextItem.EditValue = value;
                }
            }
        }

        public bool IsCurrentModuleInSearchFormSelected(IModuleController moduleController)
        {
            return _SearchModuleItem != null && moduleController != null && _SearchModuleItem.EditValue != null &&
                   _SearchModuleItem.EditValue.Equals(GetModuleCaption(moduleController));
        }

        /// <summary>
        /// The module the user switched to becomes the one to search, if it can be searched.
        /// </summary>
        public void ChangeComboModule(IModuleController moduleController)
        {
            if (_SearchModuleItem != null && moduleController != null && _SearchModules.Contains(moduleController))
            {
                _SearchModuleItem.EditValue = GetModuleCaption(moduleController);
            }
        }

        public void ChangeComboModuleWhenDeactivate(IModuleController moduleController)
        {
            if (IsCurrentModuleInSearchFormSelected(moduleController))
            {
                _SearchModuleItem.EditValue = null;
            }
        }

        #endregion

        #region Settings, password and language

        public void ShowApplicationSettings()
        {
            ShowPropertyGridForm(NcApplication.TempApplicationSettings, RaiseSaveApplicationSettings, RaiseCancelApplicationSettings);
        }

        public void ShowUserSettings()
        {
            ShowPropertyGridForm(NcApplication.LoggedUserSettings, RaiseSaveUserSettings, RaiseCancelUserSettings);
        }

        /// <summary>
        /// The settings in a property grid; saving or cancelling there is passed on to the main
        /// presenter, which stores or drops them.
        /// </summary>
        private void ShowPropertyGridForm(object settings, EventHandler save, EventHandler cancel)
        {
            IPropertyGridForm form = ANcFactory.Instance().CreatePropertyGridForm(settings);
            form.RaiseSavePropertyGridSelectedObject += delegate(object sender, EventArgs e)
                                                            {
                                                                ExceptionEventHandler.Run(save, sender, e);
                                                            };
            form.RaiseCancelPropertyGridSelectedObject += delegate(object sender, EventArgs e)
                                                              {
                                                                  ExceptionEventHandler.Run(cancel, sender, e);
                                                              };
            form.ShowDialog();
        }

        public void OpenChangePasswordForm(object idSystemUser)
        {
            ISetPasswordForm form = ANcFactory.Instance().CreateSetPasswordForm(idSystemUser);
            form.ShowDialog();
        }

        public void SetLanguage(string cultureName)
        {
            _MainPresenter.SetLanguage(cultureName);
        }

        public void SetCurrentLanguageInMenu(string language)
        {
            _MainFormManager.SetCurrentLanguageInMenu(language);
        }

        public EnumSystem.Answer ShowYesNoMessageBox(string message, string title)
        {
            return _MainFormManager.HandleShowYesNoMessageBox(message, title);
        }

        public void SetLoggedUserStatusLabel(string username)
        {
            _LoggedUserStatusItem.Caption = username;
        }

        public void SetLocalization()
        {
            Text = LocalizationManager.GetLocalizedText(ApplicationConstants.LocalizationKeyProjectName);
        }

        #endregion

        #region ISimpleMainForm

        /// <summary>
        /// Brings the window to the front, restoring it first when it is minimised and asked to.
        /// </summary>
        public void Activate(bool restoreIfMinimized)
        {
            if (restoreIfMinimized && WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            Activate();
        }

        #endregion
    }
}
