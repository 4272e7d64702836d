#region Using

using System.Runtime.Remoting;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Data.Security.Settings;
using SyvaRex.Server.Data.SystemData.Exceptions;

using System;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using DevExpress.Utils;
using DevExpress.XtraBars;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Core.Find;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Actions.Custom;
using SyvaRex.Client.Common.Presentation.Actions.Groups;
using SyvaRex.Client.Common.Presentation.Actions.System;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.Presenters;
using SyvaRex.Client.Common.Security.Login;
using SyvaRex.Client.Controls.Core.Core.Forms;
using SyvaRex.Client.Controls.Core.Presentation.Actions.Custom;
using SyvaRex.Client.Controls.Core.Presentation.Actions.Groups;
using SyvaRex.Client.Controls.Core.Presentation.Actions.System;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Common.Security;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Settings;

#endregion

namespace SyvaRex.Client.Common
{
    /// <summary>
    /// Application bootstrap. Subclasses override the virtual hooks to customise startup. Most
    /// state is static, so one process hosts one running application, and every new instance
    /// overwrites the config path and application name.
    /// </summary>
    public class NcApplication
    {
        #region . object creation and initialize .

        private static string _ConfigPathAndFileName;

        protected NcApplication(string configPathAndFileName, string applicationName)
        {
            _ConfigPathAndFileName = configPathAndFileName;
            _ApplicationName = applicationName;
        }

        #endregion

        #region . public members .

        /// <summary>
        /// Main method for running .net application.
        /// </summary>
        public virtual void Run()
        {
            try
            {
                //prepare logging ( configuration for application level )
                XmlConfigurator.Configure();

                //start splash window as soon as possible in order to give user feedback as soon as the applications starts
                StartSplash();

                //register main factory for creating components
                ANcFactory.Register();
                //use this method to override to be called before loading all resources that need dll locations on resources root directory
                CopyApplicationResources();
                //check if SyvaRex system [frame] is enabled
                bool enableSyvaRexSystem = EnableSyvaRexSystem;
                // bool.Parse throws if IsRemoteApplication is missing or not "true"/"false". The
                // outer catch then reports it in a message box, and the application never starts.
                bool isAppRemote = bool.Parse(ConfigurationManager.AppSettings.Get("IsRemoteApplication"));

                if (isAppRemote)
                {
                    //enable remoting
                    Log.Info("Starting application by setting remoting configuration ...");
                    // Remoting has to be configured from the config file before the first Remote
                    // call, because the ping below already goes through the remoting channel.
                    RemotingConfiguration.Configure(_ConfigPathAndFileName, false);
                    Log.Info("Remoting configuration successfull. Starting application engine ...");

                    // This defaults to true, so if a new path skipped the ping, the client would
                    // treat the server as unavailable and stop.
                    bool serverNotAvailable = true;
                    try
                    {
                        // Connection and address errors are caught one by one so the user can
                        // correct the connection settings. Any other exception falls through to
                        // the outer handler.
                        serverNotAvailable = IsServerNotAvailable();
                    }
                    catch (WebException webException)
                    {
                        NcSplashScreen.Stop();
                        ShowConnectionSetupForm(webException);
                        return;
                    }
                    catch (RemotingException remotingException)
                    {
                        NcSplashScreen.Stop();
                        ShowConnectionSetupForm(remotingException);
                        return;
                    }
                    catch (UriFormatException uriFormatException)
                    {
                        NcSplashScreen.Stop();
                        ShowConnectionSetupForm(uriFormatException);
                        return;
                    }

                    // The ping loop timed out. The splash is stopped first, because otherwise the
                    // message box could be hidden behind it.
                    if (serverNotAvailable)
                    {
                        NcSplashScreen.Stop();
                        MessageBox.Show("Server is not available (It could be shut down or could not be started due to an error etc). " + Environment.NewLine + "Please start server or increase a timeout value!");
                        return;
                    }
                }
                else
                {
                    //upgrade databaase
                    UpgradeDatabase();
                    // In local mode the database upgrade and data transfer run before the server
                    // factory is registered, so the server only ever sees the upgraded schema.
                    TransferData();
                    //register server for application running
                    AXServerFactory.Register();
                    //init private and session keys for encryption/decryption
                    if (enableSyvaRexSystem)
                    {
                        // Keys are configured only when the system frame is on. The request
                        // context and settings updates below rely on this order.
                        Cryptography.GetInstance().ConfigurePrivateAndSessionProviders(ConfigurationManager.AppSettings.Get("PrivateKeyFile"), ConfigurationManager.AppSettings.Get("SessionKeyFile"));
                    }

                    //create request context for server you can pass some user specific object or parameters 
                    //to be shared across different methods and services 
                    Authentication authentication = GetConnStringUsernameAndPassword();
                    // The base hook returns empty credentials, so the request context is created
                    // with empty username and password unless a subclass overrides it.
                    AXServerFactory.GetInstance().CreateRequestContext(authentication.Username, authentication.Password);

                    if (enableSyvaRexSystem)
                    {
                        //update server and user settings
                        ISettingsManager settingsManager = new SettingsManager();
                        // Application settings are updated before user settings.
                        settingsManager.UpdateApplicationSettingsWithTransactionProcessor();
                        settingsManager.UpdateUserSettingsWithTransactionProcessor();
                    }
                    //fill the system objects (entities, executable objects) of the configured assemblies
                    new SystemObjectsManager().UpdateSystemObjectsWithTransactionProcessor(enableSyvaRexSystem);
                }

                //login and authentication
                bool isApplicationLoginRequired = enableSyvaRexSystem && bool.Parse(ConfigurationManager.AppSettings.Get("ApplicationLoginRequired"));

                // The culture is resolved before the login form opens so the form is localised. A
                // null from GetCurrentCulture falls back to the thread culture.
                Log.Info("Modules successfully loaded. Starting login form ...");
                _Language = GetCurrentCulture();
                LocalizationManager.Instance().SetCurrentUICulture(GetTwoLetterISOLanguageName);
                LocalizationManager.Instance().SetResourceManagers();

                BeforeLoginRun();
                // Without a login form this call always returns true. The early return only
                // applies when a login was actually required and then failed or was cancelled.
                bool isLoginSuccessful = Login(isApplicationLoginRequired, isAppRemote, enableSyvaRexSystem);
                if (isApplicationLoginRequired && !isLoginSuccessful)
                {
                    return;
                }

                //go with application
                Log.Info("Login successfull. Starting application ...");

                // This runs after login because UpdateUserSettingValues needs
                // NcApplicationContext.LoggedUser. If it is null, ApplicationException ends
                // startup after its message is shown.
                if (enableSyvaRexSystem)
                {
                    //get user settings and last application environment before starting the application
                    try
                    {
                        UpdateUserSettingValues();
                    }
                    catch(ApplicationException applicationException)
                    {
                        NcSplashScreen.Stop();
                        ANcFactory.Instance().CreateInfoMessageBox(applicationException.Message);
                        return; //seems like user was not authorized, do not proceed with the application!
                    }
                    //update user settings - language
                    LocalizationManager.Instance().SetCurrentUICulture(LoggedUserSettings.DefaultLanguage);
                }

                // Login already stopped the splash to show its dialog, so it is restarted here to
                // cover the rest of startup.
                if (isApplicationLoginRequired)
                {
                    NcSplashScreen.Start();
                }

                //update new actions if any and not already defined in the system ( SYVAREX.SYSTEM_OBJECTS )
                if (ShouldCallUpdateActions())
                {
                    SaveOrUpdateActionsSystemObjects((int)SystemObjectTypes.ACTIONS, typeof(IAction), enableSyvaRexSystem);
                }

                // Failures while registering web actions are only logged, so they never block
                // startup. Failures for desktop actions above are not caught and abort the run.
                try
                {
                    //update user web actions if any and not already defined in the system ( SYVAREX.SYSTEM_OBJECTS_WEB )
                    if (ShouldCallUpdateActions())
                    {
                        SaveOrUpdateActionsSystemObjects((int)SystemObjectTypes.WEBACTIONS, typeof(IWebAction), enableSyvaRexSystem);
                    }
                }
                catch (Exception exception)
                {
                    Log.Info(exception);
                }

                // Add the event handler for handling UI thread exceptions to the event.
                AppDomain.CurrentDomain.UnhandledException += HandleUnhandledException;

                // Add the event handler for handling non-UI thread exceptions to the event. 
                var handler = new ThreadExceptionHandler();
                // Both handlers show the error and then exit, so any unhandled exception after
                // this point ends the application.
                Application.ThreadException += handler.OnApplicationThreadException;

                // Create and return application context
                NcApplicationContext ncApplicationContext = NcApplicationContext.GetInstance();

                //execute just once
                ExceptionEventHandler.Run(new Action(
                                              delegate
                                                  {
                                                      //init main window
                                                      _MainForm = InitMainModuleForm();
                                                      // Returning null leaves ncApplicationContext without
                                                      // a main form, so the application is exited.
                                                      if (_MainForm == null)
                                                      {
                                                          //on cancel application has returned null and it shcould ne stoped
                                                          return;
                                                      }

                                                      Log.Info("Application is started...");

                                                      // This cast requires every ISimpleMainForm
                                                      // implementation to also be a Form, otherwise
                                                      // InvalidCastException is thrown.
                                                      ncApplicationContext.MainForm = (Form)_MainForm; //System.Windows.Forms.Form

                                                      if (_MainForm is IMainForm)
                                                      {
                                                          //show/init default module
                                                          ((IMainForm) _MainForm).ShowDefaultModule();
                                                      }
                                                      

                                                      //show and initialize search toolbar
                                                      if (ShowSearchToolbar && _MainForm is IMainForm)
                                                      {
                                                          // The search manager is stored on the context so
                                                          // other code can reach it after startup.
                                                          HibernateSearchManager hibernateSearchManager = ((IMainForm) _MainForm).ShowSearchToolbar();
                                                          ncApplicationContext.HibernateSearchManager = hibernateSearchManager;
                                                      }
                                                      
                                                      //if needed execute before running application hook
                                                      BeforeApplicationRun();
                                                      //finally show the frame
                                                      _MainForm.Show();
                                                      _MainForm.Activate();
                                                  }));

                // Blocks until the application context ends, so nothing placed after this runs
                // while the client is open. Without a main form (InitMainModuleForm returned null or
                // failed) the application ends here.
                if (ncApplicationContext.MainForm == null)
                {
                    return;
                }
                Application.Run(ncApplicationContext);
            }
            catch (ServerApplicationException serverApplicationException)
            {
                // Server-side failures are shown as plain info messages. Every other exception
                // gets the detailed box with the exception attached.
                ANcFactory.Instance().CreateInfoMessageBox(serverApplicationException.Message);
            }
            catch (Exception exception)
            {
                ANcFactory.Instance().CreateSuperMessageBox(exception.Message, exception);
            }
        }

        protected virtual void TransferData()
        {
            //USED BY SOME APPLICATIONS!
        }

        /// <summary>
        /// Return current culture used in the application.
        /// By default TwoLetterISOLanguageName of the current thread culture will be used.
        /// </summary>
        protected virtual string GetCurrentCulture()
        {
            // Null means "use the thread culture" (see GetTwoLetterISOLanguageName). Any non-null
            // value overrides it.
            return null;
        }

        protected virtual void StartSplash()
        {
            NcSplashScreen.Start();
        }

        protected virtual bool ShouldCallUpdateActions()
        {
            //overide to return false in case action system object data will be confiigured by other way ( data in .sql files )
            return true;
        }

        protected virtual void UpgradeDatabase()
        {
            
        }

        /// <summary>
        /// Under WCF no setup dialog is shown, so the application just exits after logging the
        /// stack trace.
        /// </summary>
        protected virtual void ShowConnectionSetupForm(Exception e)
        {
            Log.Info(e.StackTrace);

            //if it is WCF the connection set is managed by IIS
            if (!UseWcf)
            {
                ConnectionSetupForm form = new ConnectionSetupForm(true);
                form.ShowDialog();
            }
        }

        protected virtual void BeforeLoginRun()
        {
            //Overide to enable execution of some code before login window shows up.
        }

        /// <summary>
        /// Pings every 2 seconds until the server answers or the timeout passes. The timeout is
        /// checked after each sleep, so the total wait can run up to about 2 seconds past it. For
        /// example, a timeout of 5 gives pings at roughly 0, 2, 4 and 6 seconds before giving up. A
        /// missing or non-numeric ApplicationServerPingTimeout throws before the first ping.
        /// </summary>
        protected virtual bool IsServerNotAvailable()
        {
            int timeOutInSeconds = int.Parse(ConfigurationManager.AppSettings.Get("ApplicationServerPingTimeout"));
            bool timedOut = false;
            DateTime now = DateTime.Now;
            bool isAlive = Remote.GetInstance().PingServer();
            while (!isAlive)
            {
                Thread.Sleep(2000);
                Log.Debug("Server not ready yet");
                if (DateTime.Now >= now.AddSeconds(timeOutInSeconds))
                {
                    timedOut = true;
                    break;
                }
                isAlive = Remote.GetInstance().PingServer();
            }
            return timedOut;
        }

        /// <summary>
        /// Override for application to provide its own tool
        /// implementation that will return connection parameters.
        /// </summary>
        /// <returns>standard instance of this method will return Authentication obj</returns> 
        protected virtual Authentication GetConnStringUsernameAndPassword()
        {
            return new Authentication( string.Empty , string.Empty);
        }

        /// <summary>
        /// Override for application to provide its own tool
        /// implementation.
        /// </summary>
        protected virtual void BeforeApplicationRun()
        {
            //Overide to enable execution of some code before application startup.
        }

        #endregion

        #region . general .

        /// <summary>
        /// Returns true if SyvaRex.system is enabled, if it returns false system security ( such as permissions ) etc
        /// would not be enforced when executing actions.
        /// </summary>
        public static bool EnableSyvaRexSystem
        {
            get
            {
                // Missing or empty means disabled. Any other value that is not "true"/"false"
                // throws FormatException.
                string enableSystem = ConfigurationManager.AppSettings.Get("EnableSyvaRexSystem");

                return ( !String.IsNullOrEmpty(enableSystem) ) && ( bool.Parse(enableSystem) );
            }
        }

        /// <summary>
        /// Sends the discovered action names to the server. With the system frame on they are
        /// registered as system objects, otherwise as application objects.
        /// </summary>
        protected static void SaveOrUpdateActionsSystemObjects(int systemObjectType, Type actionInterfaceType, bool enableSyvaRexSystem)
        {
            IList list = GetCurrentActionSystemObjectsNames(actionInterfaceType, systemObjectType, enableSyvaRexSystem);
            if (enableSyvaRexSystem)
            {
                Remote.GetInstance().AddNewSystemObjects(list, systemObjectType);
            }
            else
            {
                Remote.GetInstance().AddNewApplicationObjects(list, systemObjectType);
            }
        }

        /// <summary>
        /// Return the path and the configuration file name where all the remoting
        /// and other application level/module's configuration files are defined.
        /// </summary>
        public static string ConfigPathAndFileName
        {
            get { return _ConfigPathAndFileName; }
        }

        /// <summary>
        /// Set user settings default value and update all available settings ( download from server definitions )
        /// </summary>
        protected virtual void UpdateUserSettingValues()
        {
            if (NcApplicationContext.LoggedUser == null)
            {
                //user was not authorized ...
                throw new ApplicationException("User was not authorized or does not exist. Please contact system administrator.");
            }

            Remote.GetInstance().UpdateUserSettingValuesWithDefaults(((GenericBaseEntity)NcApplicationContext.LoggedUser).Id);
        }

        /// <returns>the list of available and pre-loaded ( by loading assemblies registered in the configuration file app.config ) object objects.</returns> 
        public static IList GetCurrentActionSystemObjectsNames(Type actionInterfaceType, int systemObjectType, bool enableSyvaRexSystem)
        {
            // This section is required, and a missing one throws. Its keys are assembly names to
            // scan for action classes.
            IDictionary applicationAssemblies = (IDictionary)ConfigurationManager.GetSection("ActionsSystemObjectList");
            if (applicationAssemblies == null)
            {
                throw new InvalidOperationException("App.config configuration file does not contain section ActionsSystemObjectList with the list of assemblies which contains AAction derived classes");
            }

            //removed SyvaRex.client by default ... for ux we do not need all actions ... currently!
            if (applicationAssemblies.Contains("SyvaRex.Client"))
            {
                // Removes the key from the configuration section object itself, so later reads of
                // this section in the same process also lack it.
                applicationAssemblies.Remove("SyvaRex.Client");
            }

            IList<Type> classesAssignableFrom = new List<Type>(new[] { actionInterfaceType });

            IDictionaryEnumerator actionAssemblyNames = applicationAssemblies.GetEnumerator();

            DictionaryMap<Type, int> mappingSlot = new DictionaryMap<Type, int>();
            mappingSlot.Put(actionInterfaceType, systemObjectType);
            // The base interfaces and abstract action types in ExceptionsActionList are excluded
            // so only concrete actions get registered.
            DictionaryMap<Pair<string, int>, Type> actionTypes = ReflectionManager.GetInstance().GetCurrentSystemObjectsList(actionAssemblyNames, ExceptionsActionList, classesAssignableFrom, mappingSlot, 99);

            IList list = new ArrayList();
            foreach (KeyValuePair<Pair<string, int>, Type> entry in actionTypes)
            {
                string name = entry.Key.First; //keyed by class name with package

                list.Add(name);
            }
            
            //List specific ncclient actions ( alays valid no mather of configuration thus not needed to load from config file )
            if (actionInterfaceType == typeof(IAction))
            {
                IList<string> syvarexClientActionNames = GetNcClientActions(enableSyvaRexSystem);
                foreach (string objectName in syvarexClientActionNames)
                {
                    list.Add(objectName);
                }
            }

            return list;
        }

        /// <summary>
        /// The administration actions are added only when the system frame is on. In that case
        /// EnableAuditing must be present and parse as bool, otherwise this throws.
        /// </summary>
        private static IList<string> GetNcClientActions(bool enableSyvaRexSystem)
        {
            IList<string> ncActions = new List<string>();

            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(AboutAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(AccessoriesGroupAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(AddRecordAction)));
            if (enableSyvaRexSystem)
            {
                ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(ApplicationSettingsAction)));
                ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(ChangePasswordAction)));
                ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(SystemGroupAction)));
                ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(SystemObjectsAction)));
                ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(SystemObjectLocksAction)));
                ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(SystemUsersAction)));
                ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(UserSettingsAction)));
                ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(SystemRolesAction)));
                ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(ClientSessionAction)));
                bool auditable = bool.Parse(ConfigurationManager.AppSettings.Get("EnableAuditing"));
                if (auditable)
                {
                    ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(EntityAuditsAction)));
                }
            }
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(CalculatorAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(CatalogsGroupAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(DefaultLanguageAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(DeleteRecordAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(EditRecordAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(ExitAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(ExplorerAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(FileGroupAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(FindAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(FindNextAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(FindPreviousAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(GermanLanguageAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(HelpGroupAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(LogOutAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(LocalizationGroupAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(NotepadAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(ResetGridLayoutAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(SearchGroupAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(ToolsGroupAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(EditGroupAction)));
            ncActions.Add(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(typeof(ConnectionSetupAction)));

            return ncActions;
        }

        #endregion

        #region . private members . 

        private static bool _IsDevelopementMode;

        /// <summary>
        /// Will exclude some actions from actions system objects list.
        /// </summary>
        private static readonly DictionaryMap<string, Type> ExceptionsActionList = new DictionaryMap<string, Type>
            {
                { typeof(IAction).FullName,typeof(IAction) },
                { typeof(AAction).FullName, typeof(AAction) },
                { typeof(AModuleAction).FullName, typeof(AModuleAction) },
                { typeof(IWebAction).FullName, typeof(IWebAction) },
                { typeof(AWebAction).FullName, typeof(AWebAction) },
                { typeof(AModuleWebAction).FullName, typeof(AModuleWebAction) }
            };

        /// <summary>
        /// Loggged user settings.
        /// </summary>
        private static UserSettings _LoggedUserSettings;

        private static ApplicationSettings _TempApplicationSettings;
        protected static readonly log4net.ILog Log = LogManager.GetLogger(typeof(NcApplication));

        public static bool ApplicationShouldExit = false;

        /// <summary>
        /// Returns the presenter's result when a login form was shown, otherwise true. The non-form
        /// paths set LoggedUser directly, and a failed remote login may leave it null.
        /// </summary>
        protected static bool Login(bool isApplicationLoginRequired, bool isAppRemote, bool enableSyvaRexSystem)
        {
            ILoginPresenter loginPresenter = null;
            if (isApplicationLoginRequired)
            {
                NcSplashScreen.Stop();
                ILoginForm loginForm = ANcFactory.Instance().CreateLoginForm(_LoginHeaderImage);
                loginPresenter = ANcFactory.Instance().CreateLoginPresenter(loginForm);

                loginForm.ShowDialog();
            }
            else
            {
                SystemUsersEntity loggedUser = null;
                if (enableSyvaRexSystem)
                {
                    //enable security and so on with default user or/and windows identity...
                    if (isAppRemote)
                    {
                        //resolve user with windows indentity
                        WindowsIdentity remoteWindowsIdentity = WindowsIdentity.GetCurrent();
                        if (remoteWindowsIdentity != null)
                        {
                            Log.Info(string.Format("Logged user: (DOMAIN\\USERNAME) {0}", remoteWindowsIdentity.Name));
                            // Windows-identity login passes an empty password.
                            loggedUser = Remote.GetInstance().Login(remoteWindowsIdentity.Name, string.Empty, true);
                        }
                        else
                        {
                            throw new ApplicationException("Current Windows Identity is not known. Please contact a system administration for details.");
                        }
                    }
                    else
                    {
                        //resolve existing user with app.config settings
                        string username = ConfigurationManager.AppSettings.Get("AppUsername");
                        string password = ConfigurationManager.AppSettings.Get("AppPassword");
                        loggedUser = Remote.GetInstance().Login(username, password, true);
                    }
                }
                else
                {
                    //resolve anonymous user
                    loggedUser = new SystemUsersEntity() { Username = "Anonymous" };
                }

                //resolve logged user in the application session
                NcApplicationContext.LoggedUser = loggedUser;
            }

            // When no login form is shown the result is always true, even if loggedUser came back
            // null. UpdateUserSettingValues catches that case later.
            return (loginPresenter != null ? loginPresenter.IsLoginSuccessful : true);
        }

        private static void HandleUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ANcFactory.Instance().CreateSuperMessageBox("Unhandled exception happened. An application will now exit!", (Exception)e.ExceptionObject);
            Application.Exit();
        }

		/// <summary>
		/// Init application main module form.
		/// </summary>
		/// <returns>Main form applications. If null is returned an application will exit.</returns>
		protected virtual ISimpleMainForm InitMainModuleForm()
		{
            ISimpleMainForm mainForm = ANcFactory.Instance().CreateMainForm();

			return mainForm;
		}

		/// <returns>
        /// welcome page URL
        /// </returns>
        public static string GetWelcomePageURL()
        {
            return ConfigurationManager.AppSettings.Get("WelcomePageURL");
        }

        /// <summary>
        /// Return true if show animated splash ( gif based ), false otherwise.
        /// </summary>
        public static bool ShowAnimatedSplash()
        {
            return bool.Parse(ConfigurationManager.AppSettings.Get("ShowAnimatedSplash"));
        }

        /// <returns>defailt module to open when an application is opened, or null if one is not defined</returns>
        public static IModuleController GetDefaultModuleToShow()
        {
            if (!( String.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("DefaultModuleToShowName") )))
            {
                // The indexer is used with a configured key, so a name that was never added
                // through AddApplicationModule depends on how DictionaryMap handles missing keys.
                return ApplicationModules[ConfigurationManager.AppSettings.Get("DefaultModuleToShowName")];
            }

            return null;
        }

        /// <summary>
        /// Add new application module ( Ex. explorer,excel )
        /// </summary>
        /// <param name="moduleKey"></param>
        /// <param name="module"></param>
        public static void AddApplicationModule(string moduleKey, IModuleController module)
        {
            ApplicationModules.Add(moduleKey, module);
        }

        public static IModuleController GetModule(string key)
        {
            return ApplicationModules[key];
        }

        public static void Restart()
        {
            // Ends this run and starts the program's executable anew, as .NET's Application.Restart
            // does; mono's runs the process's command line again, which is the host's when the
            // program runs in an application domain of a host (the client's UI tests).
            Application.Exit();
            System.Diagnostics.Process.Start(System.Reflection.Assembly.GetEntryAssembly().Location);
        }

        public static string GetControlsClientModule()
        {
            return ConfigurationManager.AppSettings.Get("UserDefinedClientModule");
        }

        public static int PageSize()
        {
            // A missing PageSize gives 0, because Convert.ToInt32 of null is 0. A non-numeric
            // value throws.
            return Convert.ToInt32(ConfigurationManager.AppSettings.Get("PageSize"));
        }

        public static string ComponentsProvider()
        {
            return "DevExpress";
        }

        /// <summary>
        /// If true current mode is development (if not set manually)
        /// </summary>
        public static bool IsDevelopementMode
        {
            get
            {
                // A missing RunningApplicationMode throws NullReferenceException. Any value set
                // through the setter is overwritten on every read.
                string runningApplicationMode = ConfigurationManager.AppSettings.Get("RunningApplicationMode");
                _IsDevelopementMode = runningApplicationMode.Equals("Development");
                return _IsDevelopementMode;
            }
            set { _IsDevelopementMode = value; }
        }

        /// <summary>
        /// Return server application settings ( enables StackTrace and etc ) 
        /// </summary>
        public static ApplicationSettings Settings
        {
            get
            {
                // Fetched from the server on every read, unlike TempApplicationSettings, which is
                // cached.
                return (ApplicationSettings)Remote.GetInstance().GetApplicationSettings(typeof(ApplicationSettings));
            }
        }

        /// <summary>
        /// Return and set logged user settings. Initally logged settings   are dwonloaded from server.
        /// </summary>
        public static UserSettings LoggedUserSettings
        {
            get
            {
                // Lazily cached for the process. Assign null to force a reload from the server on
                // next access.
                if (_LoggedUserSettings == null)
                {
                    bool enableSyvaRexSystem = EnableSyvaRexSystem;
                    if (enableSyvaRexSystem)
                    {
                        _LoggedUserSettings = Remote.GetInstance().GetLoggedUserSettings();
                    }
                    else
                    {
                        _LoggedUserSettings = new UserSettings();
                    }
                }
                return _LoggedUserSettings;
            }
            set
            {
                _LoggedUserSettings = value;
            }
        }

        /// <summary>
        /// Settings that are not persisted. ( currently used just two: Stacktrace for exceptions and cient session in the application 
        /// </summary>
        public static ApplicationSettings TempApplicationSettings
        {
            get
            {
                if (_TempApplicationSettings == null)
                {
                    bool enableSyvaRexSystem = EnableSyvaRexSystem;
                    if (enableSyvaRexSystem)
                    {
                        _TempApplicationSettings = (ApplicationSettings)Remote.GetInstance().GetApplicationSettings(typeof(ApplicationSettings));
                    }
                    else
                    {
                        _TempApplicationSettings = new ApplicationSettings();
                    }
                }
                return _TempApplicationSettings;
            }
            set
            {
                _TempApplicationSettings = value;
            }
        }

        /// <summary>
        /// Not thread-safe with respect to _Language. The value only becomes available after Run
        /// has assigned it.
        /// </summary>
        public static string GetTwoLetterISOLanguageName
        {
            get
            {
                if (_Language != null)
                {
                    return _Language;
                }
                else
                {
                    return System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
                }
            }
        }

        protected static string _ApplicationName;

        public static bool IsRemoteApplication
        {
            get
            {
                return bool.Parse(ConfigurationManager.AppSettings.Get("IsRemoteApplication"));
            }
        }

        public static bool AddToGeminiAddInAvailable
        {
            get
            {
                string addInAvailable = ConfigurationManager.AppSettings.Get("AddToGeminiAddInAvailable");
                return (!String.IsNullOrEmpty(addInAvailable)) && bool.Parse(addInAvailable);
            }
        }

        public static bool UseWcf
        {
            get
            {
                string useWcf = ConfigurationManager.AppSettings.Get("UseWCF");
                return (!String.IsNullOrEmpty(useWcf)) && bool.Parse(useWcf);
            }
        }

        public static bool UseRibbonAndVerticalGrid
        {
            get
            {
                string useRibbonAndVerticalGrid = ConfigurationManager.AppSettings.Get("UseRibbonAndVerticalGrid");
                return (!String.IsNullOrEmpty(useRibbonAndVerticalGrid)) && bool.Parse(useRibbonAndVerticalGrid);
            }
        }

        public static bool ShowSearchToolbar
        {
            get
            {
                string showSearchToolbar = ConfigurationManager.AppSettings.Get("ShowSearchToolbar");
                return (!String.IsNullOrEmpty(showSearchToolbar)) && bool.Parse(showSearchToolbar);
            }
        }

        public static int Count { get; set; }
        #endregion

        #region . resource location for application level .

        private static readonly DictionaryMap<string, IModuleController> ApplicationModules = new DictionaryMap<string, IModuleController>();

        public static readonly DictionaryMap<string, IModuleController> SearchableApplicationModules = new DictionaryMap<string, IModuleController>();

        public static readonly string UserProfileDirectory;

        protected static string _Language;
        private static Image _LoginHeaderImage;

        static NcApplication()
        {
            UserProfileDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        /// <summary>
        /// Use this method to override to be called before loading all resources that need dll locations on resources root directory
        /// </summary>
        protected virtual void CopyApplicationResources()
        {

        }

        #endregion

        #region . other . 

        public static void AddSearhableApplicationModule(string moduleKey, IModuleController module)
        {
            SearchableApplicationModules.Add(moduleKey, module);
        }

        public Image LoginHeaderImage
        {
            get { return _LoginHeaderImage; }
            set { _LoginHeaderImage = value; }
        }

        /// <summary>
        /// Activates the main form.
        /// </summary>
        /// <param name="restoreIfMinimized"></param>
        public void Activate(bool restoreIfMinimized)
        {
            // _MainForm is set only inside Run, so calling this or Invoke before the main form
            // exists throws NullReferenceException.
            _MainForm.Activate(restoreIfMinimized);
        }

        /// <summary>
        /// Invokes the delegate args on main form thread.
        /// </summary>
        /// <param name="method">The main form method that you would like to invoke </param>
        /// <param name="args">An array of parameters for main forms method </param>
        public object Invoke(Delegate method, params object[] args)
        {
            return _MainForm.Invoke(method, args);
        }

        internal class ThreadExceptionHandler
        {
            public void OnApplicationThreadException(object sender, ThreadExceptionEventArgs e)
            {
                ANcFactory.Instance().CreateSuperMessageBox("Unhandled thread exception happened. An application will now exit!", e.Exception);
                Application.Exit();
            }
        }
        #endregion

        private ISimpleMainForm _MainForm;
    }
}
