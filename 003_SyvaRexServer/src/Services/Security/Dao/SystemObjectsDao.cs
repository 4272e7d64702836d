/*
 * Singleton data access object that finds a registered system object by its name, using an
 * NHibernate criteria query on the session supplied by GenericDao.
 */
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Services.SystemRemote.Dao;
using SyvaRex.Server.Data.Security.Entity;
using log4net;
using NHibernate;
using NHibernate.Criterion;

namespace SyvaRex.Server.Services.Security.Dao
{
    public class SystemObjectsDao : GenericDao
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(SystemObjectsDao));

        private static SystemObjectsDao _Instance;

        private SystemObjectsDao()
            : base()
        { }

        /// <summary>
        /// Created lazily on the first call and reused afterwards.
        /// </summary>
        public static SystemObjectsDao GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new SystemObjectsDao();
            }

            return _Instance;
        }

      /// <summary>
      /// Loads SystemObjectsEntity from db if exists else returns null
      /// </summary>
      /// <param name="systemObjectTypeFullName">system object type full name</param>
      /// <returns>SystemObjectsEntity</returns>
      public SystemObjectsEntity LoadSystemObject(string systemObjectTypeFullName)
      {
        ISession session = GetSession();

        ICriteria criteria = session.CreateCriteria(typeof(SystemObjectsEntity));
        criteria.Add(Restrictions.Eq("Name", systemObjectTypeFullName));

        // UniqueResult returns null when no row has this name and throws when more than one does,
        // so the lookup relies on names being unique.
        return (SystemObjectsEntity)criteria.UniqueResult();
      }
    }
}
