/*
 * Command that, when Process runs, fetches the application settings for the given settings type
 * from NcServerApplication and keeps them in Result.
 */
using System;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Core.Settings;

namespace SyvaRex.Server.Services.Security.Commands
{
    public class ApplicationSettingsService : IServiceProcessor
    {
        private readonly Type _ApplicationSettingsType;
        private IBaseApplicationSettings _Result;

        public ApplicationSettingsService(Type applicationSettingsType)
        {
            _ApplicationSettingsType = applicationSettingsType;
        }

        public void Process()
        {
            _Result = NcServerApplication.Settings(_ApplicationSettingsType);
        }

        /// <summary>
        /// Null until Process has run, and replaced on each later call.
        /// </summary>
        public IBaseApplicationSettings Result
        {
            get { return _Result; }
        }
    }
}
