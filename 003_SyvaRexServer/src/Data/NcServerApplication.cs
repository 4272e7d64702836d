using System;
using System.Configuration;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Core.Settings;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.Settings;
using SyvaRex.Server.Services.Security.Dao;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using SyvaRex.Server.WCFServices.SessionBehavior;

namespace SyvaRex.Server.Data
{
    /// <summary>
    /// Process-wide state of the server: the switches read from the appSettings, the application
    /// objects registered while the SyvaRex system is off, and the application and user settings,
    /// cached until they are reset.
    /// </summary>
    public static class NcServerApplication
    {
        private static readonly HashMap _ApplicationObjects = new HashMap();
        private static readonly DictionaryMap<Type, IBaseApplicationSettings> _Settings = new DictionaryMap<Type, IBaseApplicationSettings>();
        private static readonly DictionaryMap<string, IBaseUserSettings> _UserSettings = new DictionaryMap<string, IBaseUserSettings>();

        /// <summary>
        /// Set by the test bases: the request context then uses an in-memory SQLite database.
        /// </summary>
        public static bool UseInMemoryDatabase { get; set; }

        /// <summary>
        /// Set by the test bases: the request context then uses a temporary SQLite file database.
        /// </summary>
        public static bool UseFileDatabase { get; set; }

        /// <summary>
        /// True when the SyvaRex system (security, settings, locks, audit) is enabled; appSetting
        /// EnableSyvaRexSystem, missing or empty means disabled.
        /// </summary>
        public static bool EnableSyvaRexSystem
        {
            get { return GetBooleanSetting("EnableSyvaRexSystem"); }
        }

        /// <summary>
        /// appSetting EnableAuditing; it takes effect only with the SyvaRex system enabled.
        /// </summary>
        public static bool EnableAuditing
        {
            get { return GetBooleanSetting("EnableAuditing"); }
        }

        /// <summary>
        /// appSetting CreateDdlScriptFile: the test databases also write their DDL script to a file.
        /// </summary>
        public static bool CreateDdlScriptFile
        {
            get { return GetBooleanSetting("CreateDdlScriptFile"); }
        }

        /// <summary>
        /// appSetting FetchOneToManyDataSourcesEagerly: entity lists are loaded with their
        /// associations fetched eagerly.
        /// </summary>
        public static bool FetchOneToManyDataSourcesEagerly
        {
            get { return GetBooleanSetting("FetchOneToManyDataSourcesEagerly"); }
        }

        /// <summary>
        /// True once the session factory the requests use is built; the clients ping this until the
        /// server is ready.
        /// </summary>
        public static bool IsServerReady
        {
            get
            {
                IRequestContext requestContext = RequestContext.GetInstance();
                return requestContext == null ? RequestCallContext.SessionFactory != null : requestContext.SessionFactory != null;
            }
        }

        /// <summary>
        /// The ADO.NET connection string of the server's database, as the NHibernate configuration
        /// gives it.
        /// </summary>
        public static string NetConnectionString
        {
            get { return RequestContext.GetConnectionString(string.Empty, string.Empty); }
        }

        /// <summary>
        /// System objects registered in memory, keyed by name, when the SyvaRex system is off.
        /// </summary>
        public static HashMap ApplicationObjects
        {
            get { return _ApplicationObjects; }
        }

        /// <summary>
        /// The application settings object of the given type, filled from the database (defaults
        /// when the SyvaRex system is off) and cached until ResetApplicationSettings.
        /// </summary>
        public static IBaseApplicationSettings Settings(Type settingsType)
        {
            IBaseApplicationSettings settings = _Settings[settingsType];
            if (settings == null)
            {
                settings = EnableSyvaRexSystem
                               ? (IBaseApplicationSettings)new SettingsManager().GetApplicationSettings(settingsType)
                               : (IBaseApplicationSettings)Activator.CreateInstance(settingsType, true);
                _Settings.Put(settingsType, settings);
            }
            return settings;
        }

        /// <summary>
        /// The settings object of the given type for one user, filled from the database (defaults
        /// when the SyvaRex system is off) and cached until ResetUserSettings.
        /// </summary>
        public static IBaseUserSettings UserSettings(object idSystemUser, Type userSettingsType)
        {
            string key = idSystemUser + "|" + userSettingsType.FullName;
            IBaseUserSettings userSettings = _UserSettings[key];
            if (userSettings == null)
            {
                userSettings = EnableSyvaRexSystem
                                   ? (IBaseUserSettings)SettingsDao.GetInstance().GetUserSettings(userSettingsType, idSystemUser)
                                   : (IBaseUserSettings)Activator.CreateInstance(userSettingsType, true);
                _UserSettings.Put(key, userSettings);
            }
            return userSettings;
        }

        public static void ResetApplicationSettings()
        {
            lock (_Settings)
            {
                _Settings.Clear();
            }
        }

        public static void ResetUserSettings()
        {
            lock (_UserSettings)
            {
                _UserSettings.Clear();
            }
        }

        /// <summary>
        /// The entity the DTO is loaded from (its RootEntityType attribute).
        /// </summary>
        public static Type GetOwnerEntityType(Type dtoType)
        {
            var attribute = (RootEntityTypeAttribute)Attribute.GetCustomAttribute(dtoType, typeof(RootEntityTypeAttribute));
            return attribute == null ? null : (Type)attribute.Value;
        }

        /// <summary>
        /// The system object with the given name: from the database when the SyvaRex system is on,
        /// otherwise from the application objects; null when there is none.
        /// </summary>
        public static SystemObjectsEntity GetSystemObjectsEntity(string systemObjectName)
        {
            if (!EnableSyvaRexSystem)
            {
                return (SystemObjectsEntity)_ApplicationObjects[systemObjectName];
            }
            AXServerFactory axServerFactory = AXServerFactory.GetInstance();
            return axServerFactory == null
                       ? SecurityDao.GetInstance().GetSystemObject(systemObjectName)
                       : axServerFactory.CreateSecurityDao().GetSystemObject(systemObjectName);
        }

        private static bool GetBooleanSetting(string key)
        {
            string value = ConfigurationManager.AppSettings.Get(key);
            return !String.IsNullOrEmpty(value) && bool.Parse(value);
        }
    }
}
