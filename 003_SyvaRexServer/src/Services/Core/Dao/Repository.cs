/*
 * Generic repository base in which subclasses supply the typed Get and Add. The untyped
 * IRepository.GetById is routed to the typed Get, so callers holding only the non-generic
 * interface still reach the subclass lookup.
 */
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Security.Entity;
using NHibernate;
using NHibernate.Criterion;
using System;

namespace SyvaRex.Server.Services.Core.Dao
{
    public abstract class Repository<TEntity> : IRepository<TEntity>, IRepository where TEntity : GenericBaseEntity
    {
        #region <GET HELPER DATA METHODS>

        public abstract TEntity Get(Int32 id);

        GenericBaseEntity IRepository.GetById(int id)
        {
            return Get(id);
        }

        #endregion

        #region <PERSISTANCE METHODS>

        public abstract void Add(TEntity entity);

        #endregion
    }
}
