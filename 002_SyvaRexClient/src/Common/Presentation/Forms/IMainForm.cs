/*
 * Main application window contract built on ISimpleMainForm. It covers registering modules,
 * actions and toolbars, showing the default module, the explorers, browser, desktop and search
 * toolbar, and language and logged-user status. Application and user settings come with save and
 * cancel events. Menus are filled through AddGroupMenuItem and AddChildMenuItem, which take any
 * Component.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SyvaRex.Client.Common.Core.Find;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Enumerations;
using System.ComponentModel;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    public interface IMainForm : ISimpleMainForm
    {
        void ShowDefaultModule();     
        /// <summary>
        /// Returns the HibernateSearchManager for the toolbar that was shown, so the caller can
        /// hold on to it.
        /// </summary>
        HibernateSearchManager ShowSearchToolbar();
        void DisableToolStripItems();
        void ShowDefaultModule(IModuleController module,Image image);
        /// <summary>
        /// Returns the answer as EnumSystem.Answer, not as a DialogResult.
        /// </summary>
        EnumSystem.Answer ShowYesNoMessageBox(string message, string title);        
        void Close();
        void RegisterModules();
        void RegisterActions();
        void RegisterToolbars();             
        void ShowSolutionExplorer();
        void ShowNavigationBarExplorer();        
        void ShowBrowser();
        void SetCurrentLanguageInMenu(string language);
        void SetLanguage(string cultureName);
        void SetLoggedUserStatusLabel(string username);
        void SetLocalization();
        void OpenChangePasswordForm(Object idSystemUser);
        void ShowApplicationSettings();
        void ShowUserSettings();
        Control ContainerPanel { get; }
        void AddGroupMenuItem(Component item);
        void AddChildMenuItem(Component item);
        event EventHandler RaiseSaveApplicationSettings;
        event EventHandler RaiseCancelApplicationSettings;
        event EventHandler RaiseSaveUserSettings;
        event EventHandler RaiseCancelUserSettings;
        void ShowDesktop();
    }
}
