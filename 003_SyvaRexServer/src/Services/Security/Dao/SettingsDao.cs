using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using log4net;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.Dao;
using SyvaRex.Server.Data.Core.Settings;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.Settings;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Services.Security.Commands;
using SyvaRex.Server.Services.SystemRemote.Dao;
using NHibernate;
using NHibernate.Criterion;

namespace SyvaRex.Server.Services.Security.Dao
{

    /// <summary>
    /// Data access object for interacting with entities for general user settings.
    /// </summary>
    /// <remarks>
    /// 	<para>
    /// This class extends the generic DAO object and implements methods from the ISettingsDao interface
    /// </para>
    /// </remarks>
    public class SettingsDao : GenericDao, ISettingsDao
    {
        /// <summary>
        /// Log object for logging entries for the class.
        /// </summary>
        private static readonly ILog _Log = LogManager.GetLogger(typeof(SettingsDao));
        /// <summary>
        /// Single shared instance handed out by GetInstance; the constructor is private so no other
        /// instances exist.
        /// </summary>
        private static SettingsDao _Instance;

        private SettingsDao()
        {
        }

        /// <summary>
        /// Creates the instance on first call. The null check and assignment are not synchronized,
        /// so two threads calling at once may each build an instance.
        /// </summary>
        public static SettingsDao GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new SettingsDao();
            }
            return _Instance;
        }

        /// <summary>
        /// Gets a system user settings.
        /// </summary>
        /// <param name="userSettingsType">The type of the settings</param>
        /// <param name="idSystemUser">The id of the system user</param>
        /// <returns>The settings object filled with the user's setting values.</returns>
        public object GetUserSettings(Type userSettingsType, object idSystemUser)
        {
            // Loads the user first so the criteria below can compare the SystemUser association
            // against an entity instead of a raw id.
            var systemUser = (SystemUsersEntity)EntityDao.GetInstance().Load(typeof (SystemUsersEntity), idSystemUser);
            SimpleExpression criteria = Restrictions.Eq("SystemUser", systemUser);
            IList userSettingsValueList = EntityDao.GetInstance().LoadEntityListWithCriteria(typeof (UserSettingValuesEntity), criteria);

            // Looks up a parameterless constructor of any visibility, so settings classes may keep
            // their constructor private. A type without one gives a null here and the Invoke below
            // fails.
            ConstructorInfo emptyUserSettingsCtor = userSettingsType.GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, CallingConventions.HasThis, new Type[0], null);
            var userSettings = emptyUserSettingsCtor.Invoke(null);

            var nameValuePair = new DictionaryMap<string, string>();
            foreach (UserSettingValuesEntity userSettingValue in userSettingsValueList)
            {
                // The key prefix is the group name up to its first comma. For example, group
                // "Display,Extra" with setting "ShowAllLocations" gives the key
                // "Display.ShowAllLocations".
                string groupName = userSettingValue.UserSetting.UserSettingGroup.Name.Split(',')[0];
                string name = groupName + "." + userSettingValue.UserSetting.Name;
                // Keys are built the same way as in UpdateUserSettingValues, so values read here
                // map onto the same properties written there.
                nameValuePair.Add(name, userSettingValue.SettingValue);
            }

            // Only properties reached through IBaseUserSettings are filled from the map. Settings
            // with no stored value keep whatever the constructor set.
            SettingsManager.SetProperties(nameValuePair, userSettingsType, userSettings, typeof (IBaseUserSettings));
            return userSettings;
        }

        /// <summary>
        /// Updates the user's individual setting values
        /// </summary>
        /// <param name="idSystemUser">The id of the system user</param>
        /// <param name="userSettings">The user settings containing the setting values to update</param>
        public void UpdateUserSettingValues(object idSystemUser, IBaseUserSettings userSettings)
        {
            ISession session = GetSession();
            var systemUser = (SystemUsersEntity)EntityDao.GetInstance().Load(typeof (SystemUsersEntity), idSystemUser);
            SimpleExpression criteria = Restrictions.Eq("SystemUser", systemUser);
            IList settingsList = EntityDao.GetInstance().LoadEntityList(typeof (UserSettingsEntity));
            IList userSettingsValuesList = EntityDao.GetInstance().LoadEntityListWithCriteria(typeof (UserSettingValuesEntity), criteria);
            ISettingsManager settingsManager = new SettingsManager();
            // Maps each UserSetting id to this user's value entity, so each setting can be matched
            // to the value row being changed.
            var userSettingsValueMap = settingsManager.GetUserSettingValuesByUserSettingDictionaryMap(userSettingsValuesList);
            var nameValuePairs = new DictionaryMap<string, string>();

            //Gets all the IBaseUserSettings subclass values propertyNameValuePairDictionaryMap
            ReflectionManager reflectionManager = ReflectionManager.GetInstance();
            // Flattens the settings object into "Group.Name" keys with string values, the same
            // form used when reading.
            nameValuePairs = reflectionManager.GetPropertyNamesAndValuesList(userSettings, nameValuePairs, typeof (IBaseUserSettings));

            //For each persisted UserSetting update its SettingValue with the corresponding name value pair value
            foreach (UserSettingsEntity userSetting in settingsList)
            {
                // Expects every setting to already have a value row for this user.
                // AddUserSettingValuesWithDefaults is what creates those rows.
                UserSettingValuesEntity userValuesEntity = userSettingsValueMap[userSetting.Id];
                string groupName = userValuesEntity.UserSetting.UserSettingGroup.Name.Split(',')[0];
                string name = groupName + "." + userValuesEntity.UserSetting.Name;

                //If it's the proper name of the IBaseUserSettings subclass then update it
                if (nameValuePairs[name] != null)
                {
                    userValuesEntity.SettingValue = nameValuePairs[name]; //new value of the corresponding setting
                    session.Update(userValuesEntity);
                }
            }
            // Flush writes the updates before the reset, so the reloaded settings show the new
            // values.
            session.Flush();
            // Clears the cached user settings so later reads see the stored changes.
            NcServerApplication.ResetUserSettings(); //resets the user settings so all the changes are reflected
        }

        /// <summary>
        /// Adds a new list of user setting values for a given user.
        /// </summary>
        /// <param name="idSystemUser">The id of the system user</param>
        public void AddUserSettingValuesWithDefaults(object idSystemUser)
        {
            // Only creates the rows this user lacks, so calling it again adds just settings
            // defined since the last call.
            ISession session = GetSession();
            var systemUser = (SystemUsersEntity)EntityDao.GetInstance().Load(typeof (SystemUsersEntity), idSystemUser);
            SimpleExpression criteria = Restrictions.Eq("SystemUser", systemUser);
            IList settingsList = EntityDao.GetInstance().LoadEntityList(typeof (UserSettingsEntity));
            IList userSettingsValueList = EntityDao.GetInstance().LoadEntityListWithCriteria(typeof (UserSettingValuesEntity), criteria);
            ISettingsManager settingsManager = new SettingsManager();
            var userSettingDictionaryMap = settingsManager.GetUserSettingValuesByUserSettingDictionaryMap(userSettingsValueList);

            foreach (UserSettingsEntity userSetting in settingsList)
            {
                // A null entry means the user has no value row for this setting yet.
                if (userSettingDictionaryMap[userSetting.Id] == null)
                {
                    var value = new UserSettingValuesEntity();
                    value.UserSetting = userSetting;
                    // Both sides of the association are set in memory, so the loaded user and
                    // setting objects stay consistent with what gets saved.
                    userSetting.UserSettingValuesSet.Add(value);
                    value.SystemUser = systemUser;
                    systemUser.UserSettingValuesSet.Add(value);
                    value.SettingValue = userSetting.DefaultValue; //default value
                    session.Save(value);
                }
            }
            session.Flush();
            NcServerApplication.ResetUserSettings(); //resets the user settings so all the changes are reflected
        }

        /// <summary>
        /// Updates the global application setting values
        /// </summary>
        /// <param name="applicationSettings">The application settings containing the setting values to update</param>
        public void UpdateApplicationSettingValues(IBaseApplicationSettings applicationSettings)
        {
            ISession session = GetSession();
            IList applicationSettingsValueList = EntityDao.GetInstance().LoadEntityList(typeof (ApplicationSettingsEntity));
            var nameValuePairs = new DictionaryMap<string, string>();
            //Gets all the IBaseApplicationSettings subclass values propertyNameValuePairDictionaryMap
            ReflectionManager reflectionManager = ReflectionManager.GetInstance();
            // Keys have the form "Group.Name", matching the key built from each persisted row
            // below.
            nameValuePairs = reflectionManager.GetPropertyNamesAndValuesList(applicationSettings, nameValuePairs, typeof (IBaseApplicationSettings));

            //For each persisted ApplicationSetting update its SettingValue with the corresponding name value pair value
            foreach (ApplicationSettingsEntity applicationSettingMetadata in applicationSettingsValueList)
            {
                string groupName = applicationSettingMetadata.ApplicationSettingGroup.Name.Split(',')[0];
                string name = groupName + "." + applicationSettingMetadata.Name;

                // Rows with no matching property keep their stored value.
                if (nameValuePairs[name] != null)
                {
                    applicationSettingMetadata.SettingValue = nameValuePairs[name]; //new value of the corresponding setting
                    session.Save(applicationSettingMetadata);
                }
            }
            // Flushes before the reset so the reloaded application settings include these values.
            session.Flush();
            NcServerApplication.ResetApplicationSettings(); //resets the application settings so all the changes are reflected
        }
    }
}
