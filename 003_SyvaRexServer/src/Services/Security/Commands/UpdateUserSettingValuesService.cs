/*
 * Runs one settings write for a user through SettingsDao. With no settings object, it creates
 * default-valued rows for any settings the user lacks; otherwise it copies the object's property
 * values into the user's stored values.
 */
using System;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Core.Settings;
using SyvaRex.Server.Services.Security.Dao;

namespace SyvaRex.Server.Services.Security.Commands
{
    public class UpdateUserSettingValuesService : MarshalByRefObject, IServiceProcessor
    {
        private readonly object _IdSystemUser;
        private readonly IBaseUserSettings _UserSettings;

        /// <summary>
        /// Passing null settings selects the default-filling branch in Process.
        /// </summary>
        public UpdateUserSettingValuesService(object idSystemUser)
			: this(idSystemUser, null)
        {
        }

        public UpdateUserSettingValuesService(object idSystemUser, IBaseUserSettings userSettings)
        {
            _IdSystemUser = idSystemUser;
            _UserSettings = userSettings;
        }

        public void Process()
        {
            if(_UserSettings == null)
            {
                SettingsDao.GetInstance().AddUserSettingValuesWithDefaults(_IdSystemUser);
            }
            else
            {
                SettingsDao.GetInstance().UpdateUserSettingValues(_IdSystemUser, _UserSettings);
            }
        }
    }
}
