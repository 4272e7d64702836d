using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;

namespace SyvaRex.Server.Services.SystemRemote.Dao
{
    /// <summary>
    /// For a Dao pattern implementation. This class will be extended by all other Dao classes
    /// </summary>
    public class RepositoryDao<T> : GenericDao, IDao<T>
    {
        protected readonly ISession _Session;

        public RepositoryDao()
        {
            _Session = GetSession();
        }

        /// <summary>
        /// Access method for dataBase get all method. Gets all records from db.
        /// </summary>
        /// <returns>A collection of all records of type T</returns>
        public new ICollection<T> FindAll()
        {
            return _Session.CreateCriteria(typeof(T)).List<T>();
                
        }

        /// <summary>
        /// Method that saves an item to the database.
        /// </summary>
        /// <param name="obj"></param>
        public void Save(T obj)
        {
            _Session.Save(obj);
        }

        public void Update(T obj)
        {
            _Session.Update(obj);
        }

        /// <summary>
        /// Removes the specified record from the database.
        /// </summary>
        /// <param name="obj"></param>
        public void Delete(T obj)
        {
            _Session.Delete(obj);
        }

        /// <summary>
        /// Loads the record with the specified id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public T Load(object id)
        {
            // Load may return an uninitialised proxy; GetReference uses Get, which returns null
            // when no row exists.
            return _Session.Load<T>(id);
        }

        public T GetReference(object id)
        {
            return _Session.Get<T>(id);
        }

        public void DeleteAll(IList<T> objs)
        {
            for (int i = 0; i < objs.Count; i++)
            {
                Delete(objs[i]);
            }
        }

        public void UpdateAll(IList<T> objs)
        {
            for (int i = 0; i < objs.Count; i++)
            {
                Update(objs[i]);
            }

        }

        public void InsertAll(IList<T> objs)
        {
            for (int i = 0; i < objs.Count; i++)
            {
                Save(objs[i]);
            }
        }

        /// <summary>
        /// Removes the unsaved modifications on the specified item
        /// </summary>
        /// <param name="item"></param>
        public void Detach(T item)
        {
            _Session.Evict(item);
        }

        internal void Flush()
        {
            _Session.Flush();
        }

        public IList<T> GetAll(int pageIndex, int pageSize)
        {
            var criteria = _Session.CreateCriteria(typeof(T));
            // Page index is zero-based; for example, page 2 with size 10 skips 20 rows. A size of
            // 0 or less means no limit.
            criteria.SetFirstResult(pageIndex * pageSize);

            if (pageSize > 0)
                criteria.SetMaxResults(pageSize);

            return criteria.List<T>();
        }

        public IList<T> GetAll()
        {
            return GetAll(0, 0);
        }

        /// <summary>
        /// Each string is added as a raw SQL restriction and all of them are combined with AND.
        /// </summary>
        public IList<T> Find(IList<string> strs)
        {
            IList<ICriterion> _CriterionList = new List<ICriterion>();

            foreach (string s in strs)
            {
                NHibernate.Criterion.ICriterion iCriterion = Expression.Sql(s);
                _CriterionList.Add(iCriterion);
            }

            var criteria = _Session.CreateCriteria(typeof(T));

            #region WORKING SOLUTION
            foreach (ICriterion criterion in _CriterionList)
            {
                criteria.Add(criterion);
            }
            #endregion

            criteria.SetFirstResult(0);

            return criteria.List<T>();

        }

        /// <summary>
        /// Finds the records matching all of the given criteria, one page at a time
        /// </summary>
        /// <param name="objs"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public IList<T> GetByCriteria(IList<ICriterion> objs, int pageIndex,
                                                  int pageSize)
        {
            var criteria = _Session.CreateCriteria(typeof(T));

            foreach (ICriterion criterion in objs)
            {
                criteria.Add(criterion);
            }

            criteria.SetFirstResult(pageIndex*pageSize);

            if (pageSize > 0)
                criteria.SetMaxResults(pageSize);

            return criteria.List<T>();
        }

        public void Commit()
        {
            if (_Session.Transaction.IsActive)
                _Session.Transaction.Commit();
        }

        /// <summary>
        /// Clearing the session after rollback discards entity state that no longer matches the
        /// database.
        /// </summary>
        public void Rollback()
        {
            if (_Session.Transaction.IsActive)
            {
                _Session.Transaction.Rollback();
                _Session.Clear();
            }
        }

        /// <summary>
        /// Rolls back any active transaction first, so pending work is lost rather than nested.
        /// </summary>
        public void BeginTransaction()
        {
            Rollback();
            _Session.BeginTransaction();
        }

        public IList<T> GetAllOrdered(string propertyName, bool ascending)
        {
            Order order = new Order(propertyName, ascending);

            IList<T> _IList = _Session.CreateCriteria(typeof(T)).AddOrder(order).List<T>();

            return _IList;
        }
    }
}
