/*
 * Repository contracts keyed by int id. An untyped base returns GenericBaseEntity, and a generic
 * version adds a typed Get and an Add.
 */
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Server.Services.Core.Dao
{
    public interface IRepository
    {
        GenericBaseEntity GetById(int id);
    }

    public interface IRepository<TEntity> : IRepository where TEntity : GenericBaseEntity
    {
        TEntity Get(int id);
        void Add(TEntity entity);
    }
}
