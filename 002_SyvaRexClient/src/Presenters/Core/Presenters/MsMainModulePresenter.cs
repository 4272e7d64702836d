/*
 * Sets up the main window and reacts to its settings, password and language events. Initialize
 * registers modules, actions and toolbars on the form, shows panels according to the logged user's
 * settings and the welcome page URL, and then wires the event handlers. The save and cancel
 * handlers are static and act on settings held in static NcApplication members, either sending
 * them to the server through Remote or setting them to null. Menu action events are routed through
 * ExecuteSafe to private methods that open forms on the view. SetLanguage saves the chosen culture
 * for the user and offers to restart the application.
 */
using System;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Server.Common.Core.Localization;
using ApplicationEngine = SyvaRex.Client.Common.ApplicationEngine;

namespace SyvaRex.Client.Presenters.Core.Presenters
{
    public class MsMainModulePresenter : APresenter, IMainPresenter
    {
        private readonly IMainForm _View;

        public MsMainModulePresenter(IMainForm view)
        {
            _View = view;
        }

        #region IMainPresenter Members

        public void Initialize()
        {
            // Modules, actions and toolbars are registered in this order before any panel is
            // shown; event wiring comes last.
            _View.RegisterModules();
            _View.RegisterActions();
            _View.RegisterToolbars();
            
            // The solution explorer depends on a user setting, but the navigation bar explorer
            // below is always shown.
            if (NcApplication.LoggedUserSettings.ShowNavigationTree)
            {
                _View.ShowSolutionExplorer();
            }

            _View.ShowNavigationBarExplorer();

            // The browser is shown only when the welcome page URL is neither null nor empty.
            if (!string.IsNullOrEmpty(NcApplication.GetWelcomePageURL()))
            {
                _View.ShowBrowser();
            }

            _View.SetCurrentLanguageInMenu(NcApplication.LoggedUserSettings.DefaultLanguage);
            _View.SetLoggedUserStatusLabel(ApplicationEngine.NcApplicationContext.LoggedUser.Username);
            _View.SetLocalization();
            // Each call of Initialize subscribes again, and C# events keep duplicate handlers, so
            // a second call would make each handler run twice.
            SubscribeToWindowsDesktopViewEvents();            
        }

        /// <summary>
        /// Actions are looked up by type in the MenuManager and cast explicitly. A null result
        /// passes the cast and is skipped by the checks below, while an object of another type
        /// would throw InvalidCastException.
        /// </summary>
        public virtual void SubscribeToWindowsDesktopViewEvents()
        {
            _View.RaiseSaveApplicationSettings += SaveApplicationSettingsEventReceived;
            _View.RaiseCancelApplicationSettings += CancelApplicationSettingsEventReceived;
            _View.RaiseSaveUserSettings += SaveUserSettingsEventReceived;
            _View.RaiseCancelUserSettings += CancelUserSettingsEventReceived;

            ChangePasswordAction changePasswordAction = (ChangePasswordAction)ApplicationEngine.NcApplicationContext.MenuManager.GetAction(typeof(ChangePasswordAction));
            ApplicationSettingsAction applicationSettingsAction = (ApplicationSettingsAction)ApplicationEngine.NcApplicationContext.MenuManager.GetAction(typeof(ApplicationSettingsAction));
            UserSettingsAction userSettingsAction = (UserSettingsAction)ApplicationEngine.NcApplicationContext.MenuManager.GetAction(typeof(UserSettingsAction));

            if (changePasswordAction != null)
                changePasswordAction.RaiseChangePassword += ChangePasswordEventReceived;

            if (applicationSettingsAction != null)
                applicationSettingsAction.RaiseShowApplicationSettings += ShowApplicationSettingsEventReceived;

            if (userSettingsAction != null)
                userSettingsAction.RaiseShowUserSettings += ShowUserSettingsEventReceived;
        }

        public static void SaveApplicationSettingsEventReceived(object sender, EventArgs e)
        {
            // Sends the pending application settings held in NcApplication.TempApplicationSettings
            // to the server.
            Remote.GetInstance().UpdateApplicationSettingValues(NcApplication.TempApplicationSettings);
        }

        public static void CancelApplicationSettingsEventReceived(object sender, EventArgs e)
        {
            // Discards the pending application settings by setting the shared static to null.
            NcApplication.TempApplicationSettings = null;
        }

        public static void SaveUserSettingsEventReceived(object sender, EventArgs e)
        {
            // Saves the in-memory settings of the logged user under that user's Id.
            Remote.GetInstance().UpdateUserSettingValues(NcApplication.LoggedUserSettings, ApplicationEngine.NcApplicationContext.LoggedUser.Id);
        }

        public static void CancelUserSettingsEventReceived(object sender, EventArgs e)
        {
            // Leaves LoggedUserSettings null. SetLanguage dereferences it inside its try block, so
            // a call made in that state ends silently.
            NcApplication.LoggedUserSettings = null;
        }

        private void ChangePasswordEventReceived(object sender, EventArgs e)
        {
            // The private method is passed as a delegate, so the work runs inside APresenter's
            // ExecuteSafe wrapper.
            ExecuteSafe(ChangePassword);
        }
        
        private void ShowApplicationSettingsEventReceived(object sender, EventArgs e)
        {
            ExecuteSafe(ShowApplicationSettings);
        }

        private void ShowUserSettingsEventReceived(object sender, EventArgs e)
        {
            ExecuteSafe(ShowUserSettings);
        }

        #endregion

        #region Private Section

        private void ChangePassword()
        {
            // The logged user's Id is passed as an untyped object to the change-password form.
            object loggedUserId = ApplicationEngine.NcApplicationContext.LoggedUser.Id;
            _View.OpenChangePasswordForm(loggedUserId);
        }

        private void ShowApplicationSettings()
        {
            _View.ShowApplicationSettings();
        }

        private void ShowUserSettings()
        {
            _View.ShowUserSettings();
        }

        #endregion

        public void ShowDefaultModule()
        {
            IModuleController moduleController = NcApplication.GetDefaultModuleToShow();
            // When no default module is available, nothing is shown. Otherwise the image comes
            // from the controller's action.
            if (moduleController != null)
            {
                _View.ShowDefaultModule(moduleController, moduleController.Action.Image);                
            }
        }

        public void SetLanguage(string cultureName)
        {
            try
            {
                // The culture is stored in memory before the server update, so it stays changed
                // even if the update throws.
                NcApplication.LoggedUserSettings.DefaultLanguage = cultureName;
                Remote.GetInstance().UpdateUserSettingValues(NcApplication.LoggedUserSettings, ApplicationEngine.NcApplicationContext.LoggedUser.Id);
                // The restart prompt appears only after the update succeeds. Any exception from
                // the update or the dialog is swallowed, and the prompt is skipped.
                EnumSystem.Answer ans = _View.ShowYesNoMessageBox(LocalizationManager.GetLocalizedText(NcResx.MsgApplicationMustRestart)+"\n\n"+LocalizationManager.GetLocalizedText(NcResx.RestartApp2),LocalizationManager.GetLocalizedText(NcResx.RestartApp3));
                if (ans == EnumSystem.Answer.Yes)
                {
                    // The view is closed before NcApplication.Restart is called.
                    _View.Close();
                    NcApplication.Restart();
                }
            }
            catch (Exception)
            {
                // Fail silently
            }                        
        }
    }
}
