/*
 * Base for data-access classes: GetSession forwards to the static SessionProvider.GetSession, so
 * every subclass obtains its NHibernate session from that one source.
 */
using SyvaRex.Server.Data.Core;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using NHibernate;
using NHibernate.Criterion;


namespace SyvaRex.Server.Services.SystemRemote.Dao
{
	public abstract class GenericDao
	{
		#region <GET AND SET METHODS>

		public ISession GetSession()
		{
            return SyvaRex.Server.Services.SystemRemote.SessionContext.SessionProvider.GetSession();
		}
		#endregion
	}
}
