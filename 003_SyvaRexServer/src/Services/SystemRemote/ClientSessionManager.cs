/*
 * Keeps ClientSessionContext objects in a static NHibernate HashtableCache region, keyed by client
 * session id and shared by the whole process. GetContext answers from the cache. On a miss it
 * loads the ClientSessionsEntity through EntityDao, builds a context from the entity's id and
 * user, and caches it for later calls. Register, Unregister and Clean change the cache directly
 * and load nothing.
 */
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Core.ClientSession;
using SyvaRex.Server.Common.Core.Collections;
using NHibernate.Cache;

namespace SyvaRex.Server.Services.SystemRemote
{
    public class ClientSessionManager
    {
        private static readonly ICache _Cache = new HashtableCache("ClientSessionRegion");

        private HashMap _ClientSessionMap = new HashMap();

        private ClientSessionManager()
        {

        }

        public static void RegisterContext(ClientSessionContext ctx)
        {
            _Cache.Put(ctx.IdClientSession, ctx);
        }

        public static void UnregisterContext(ClientSessionContext ctx)
        {
            _Cache.Remove(ctx.IdClientSession);
        }

        public static void CleanContext()
        {
            _Cache.Clear();
        }

        public static ClientSessionContext GetCachedContext(object idClientSession)
        {
            return (ClientSessionContext)_Cache.Get(idClientSession);
        }

        public static ClientSessionContext GetContext(object idClientSession)
        {
            // A cached context is returned as is, so changes to the stored session are not seen
            // until its entry is unregistered or the cache is cleared.
            ClientSessionContext result = GetCachedContext(idClientSession);
            if (result == null)
            {
                result = RestoreContext(idClientSession);
                RegisterContext(result);
            }
            return result;
        }

        private static ClientSessionContext RestoreContext(object idClientSession)
        {
            // The restored context is built from only the session's Id and User as loaded here.
            ClientSessionsEntity clientSession = (ClientSessionsEntity)EntityDao.GetInstance().Load(typeof(ClientSessionsEntity), idClientSession);

            ClientSessionContext result = new ClientSessionContext(clientSession.Id, clientSession.User);
            return result;
        }
    }
}
