/*
 * Fetches the settings of one system user, in the requested settings type, when Process runs, and
 * exposes them through Result, which stays null until then.
 */
using System;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Core.Settings;

namespace SyvaRex.Server.Services.Security.Commands
{
	[Serializable]
	public class UserSettingsService : MarshalByRefObject, IServiceProcessor
	{
		readonly object _IdSystemUser;
		IBaseUserSettings _Result;
		Type _UserSettingsType;

		public UserSettingsService(object idSystemUser, Type userSettingsType)
		{
			_IdSystemUser = idSystemUser;
			_UserSettingsType = userSettingsType;
		}

		public void Process()
		{
			_Result = NcServerApplication.UserSettings(_IdSystemUser, _UserSettingsType);
		}

		public IBaseUserSettings Result
		{
			get { return _Result; }
		}
	}
}
