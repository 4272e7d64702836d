/*
 * Keeps the settings object passed at construction and, when Process runs, hands it to SettingsDao
 * to update the stored application setting values. MarshalByRefObject lets callers in another
 * application domain use it by reference.
 */
using System;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Core.Settings;
using SyvaRex.Server.Services.Security.Dao;

namespace SyvaRex.Server.Services.Security.Commands
{
    public class UpdateApplicationSettingValuesService : MarshalByRefObject, IServiceProcessor
    {
        private readonly IBaseApplicationSettings _ApplicationSettings;

        public UpdateApplicationSettingValuesService(IBaseApplicationSettings applicationSettings)
        {
            _ApplicationSettings = applicationSettings;
        }

        public void Process()
        {
            SettingsDao.GetInstance().UpdateApplicationSettingValues(_ApplicationSettings);
        }
    }
}
