using System.Collections.Generic;
using NHibernate.Criterion;

namespace SyvaRex.Server.Services.SystemRemote.Dao
{
    /// <summary>
    /// Data access contract for one persistent type T, implemented by RepositoryDao.
    /// </summary>
    public interface IDao<T>
    {
        ICollection<T> FindAll();

        void Save(T obj);

        void Update(T obj);

        void Delete(T obj);

        T Load(object id);

        T GetReference(object id);

        void DeleteAll(IList<T> objs);

        void UpdateAll(IList<T> objs);

        void InsertAll(IList<T> objs);

        void Detach(T item);

        IList<T> GetAll(int pageIndex, int pageSize);

        IList<T> GetAll();

        IList<T> Find(IList<string> strs);

        IList<T> GetByCriteria(IList<ICriterion> objs, int pageIndex, int pageSize);

        IList<T> GetAllOrdered(string propertyName, bool ascending);

        void Commit();

        void Rollback();

        void BeginTransaction();
    }
}
