using SyvaRex.Server.Data.Core.Dao;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Services.Security.Dao;

namespace SyvaRex.Server.Services.SystemRemote.Dao
{
	/// <summary>
	/// The DAO factory named by appSetting DaoFactory; AXServerFactory.Create*Dao hand out the
	/// shared instances of the framework's own DAOs.
	/// </summary>
	public class DaoFactory : IDaoFactory
	{
		public IEntityDao CreateEntityDao()
		{
			return EntityDao.GetInstance();
		}

		public ISecurityDao CreateSecurityDao()
		{
			return SecurityDao.GetInstance();
		}

		public IUserDao CreateUserDao()
		{
			return UsersDao.GetInstance();
		}

		public ISettingsDao CreateSettingsDao()
		{
			return SettingsDao.GetInstance();
		}
	}
}
