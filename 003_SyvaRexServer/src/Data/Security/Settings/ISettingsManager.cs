/*
 * Manages application and user settings. It syncs stored setting definitions with the given
 * settings classes, adding new ones and deleting ones that no longer exist. It also reads
 * application settings by type and maps user setting values by key. Two update methods run this
 * work through a transaction processor.
 */
using System;
using System.Collections;

using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Security.Entity;

namespace SyvaRex.Server.Data.Security.Settings
{
    public interface ISettingsManager
    {
        void UpdateApplicationSettingsWithTransactionProcessor();

        void UpdateUserSettingsWithTransactionProcessor();

        object GetApplicationSettings(System.Type settingsType);

        void AddNewAndDeleteNonExistentApplicationSettings(IDictionary applicationSettingClasses);
    
        DictionaryMap<object, UserSettingValuesEntity> GetUserSettingValuesByUserSettingDictionaryMap(IList source);
        
        void AddNewAndDeleteNonExistentUserSettings(IDictionary userSettingClasses);
    }
}
