/*
 * Stores and reads EntityFiltersEntity records through a single lazily created DAO instance.
 * Update links a filter to its owning user on both sides and persists both, and FilterCollection
 * returns the filters that are shared or owned by a user.
 */
using System.Collections;
using System.Collections.Generic;
using log4net;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Services.SystemRemote.Dao;
using NHibernate;
using NHibernate.Criterion;

namespace SyvaRex.Server.Services.Core.Dao
{
    public class EntityFiltersDao : GenericDao
    {
        /// <summary>
        /// Log object for logging entries for the class.
        /// </summary>
        private static readonly ILog _Log = LogManager.GetLogger(typeof(EntityFiltersDao));

        private static EntityFiltersDao _Instance;

        private EntityFiltersDao()
        {
        }

        public static EntityFiltersDao GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new EntityFiltersDao();
            }
            return _Instance;
        }

        public void Update(IGenericBaseEntity parent, IGenericBaseEntity child)
        {
            ISession session = GetSession();
            // The parent is reloaded by Id, so only its Id matters, and that Id must identify a
            // SystemUsersEntity.
            var typedParent = (SystemUsersEntity)EntityDao.GetInstance().Load(typeof(SystemUsersEntity), parent.Id);
            var typedChild = (EntityFiltersEntity)child;
            // Both sides of the relation are set before persisting: SystemUser on the filter, and
            // the filter in the user's Filters set.
            typedChild.SystemUser = typedParent;
            ISet<EntityFiltersEntity> entityFiltersEntities = typedParent.Filters;
            entityFiltersEntities.Add(typedChild);
            session.Update(typedParent);
            session.Save(typedChild);
        }

        public IList FilterCollection(SystemUsersEntity user)
        {
            ISession session = GetSession();
            ICriteria crit = session.CreateCriteria(typeof (EntityFiltersEntity));
            // A filter is returned when IsShared is true or its SystemUser is the given user, so
            // other users' unshared filters are excluded.
            crit.Add(Restrictions.Or(Restrictions.Eq("IsShared", true), Restrictions.Eq("SystemUser", user)));

            // Lets NHibernate's query cache hold this result where that cache is enabled.
            crit.SetCacheable(true);
            IList list = crit.List();

            return list;
        }
    }
}
