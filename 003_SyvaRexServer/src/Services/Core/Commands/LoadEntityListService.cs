/*
 * Secure command that loads a list of persistent entities through EntityDao. The constructor
 * decides the filter: a single expression, a dictionary of equality criteria, a record limit, or
 * none. Process then runs the matching DAO call and stores the result in EntityList. The generic
 * subclass ignores all of that, loads every T, and exposes the result through List. In both
 * classes the result property holds a value only after Process has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Services.Core.Dao;

namespace SyvaRex.Server.Services.Core.Commands
{
    [Serializable]
    public class LoadEntityListService : ASecure, ISecureLockProcessor, IServiceProcessor
    {
        private readonly Type _PersistentClass;
        private IList _EntityList;

        private readonly IList _Criteria;
        private readonly SimpleExpression _SimpleExpression;
        private readonly int _RecordsNumber;

        public LoadEntityListService(Type persistentClass)
        {
            _PersistentClass = persistentClass;
            // Without a filter or explicit limit, the limit is Int32.MaxValue.
            _RecordsNumber = Int32.MaxValue;
        }

        /// <summary>
        /// Chains through the expression constructor with null, so a read permission is registered,
        /// and then sets the limit. Process then falls through to LoadEntityList with that limit.
        /// </summary>
        public LoadEntityListService(Type persistentClass, int recordsNumber)
            : this(persistentClass, (SimpleExpression)null)
        {
            _RecordsNumber = recordsNumber;
        }

        /// <summary>
        /// _RecordsNumber keeps its default of 0 here; if null is passed in directly, Process calls
        /// LoadEntityList with a limit of 0.
        /// </summary>
        public LoadEntityListService(Type persistentClass, SimpleExpression simpleExpression)
        {
            _PersistentClass = persistentClass;
            _SimpleExpression = simpleExpression;
            AddReadPermissionToCheck(persistentClass);
        }

        /// <summary>
        /// Each key/value entry becomes one Restrictions.Eq. For example, {"Name": "A", "Code": 3}
        /// gives two equality expressions, Name = "A" and Code = 3. An empty dictionary gives an
        /// empty, non-null list, so Process still takes the criteria path.
        /// </summary>
        public LoadEntityListService(Type persistentClass, IDictionary hashedCriteria)
        {
            IDictionaryEnumerator dicEnumerator = hashedCriteria.GetEnumerator();
            IList expressionList = new ArrayList(hashedCriteria.Count);
            while (dicEnumerator.MoveNext())
            {
                SimpleExpression eq = Restrictions.Eq((string)dicEnumerator.Key, dicEnumerator.Value);
                expressionList.Add(eq);
            }
            _PersistentClass = persistentClass;
            _Criteria = expressionList;
            AddReadPermissionToCheck(persistentClass);
        }

        protected LoadEntityListService()
        { }

        public override void Process()
        {
            // The single expression takes priority over the criteria list, and the criteria list
            // over the plain limited load.
            if (_SimpleExpression != null)
            {
                _EntityList = EntityDao.GetInstance().LoadEntityListWithCriteria(_PersistentClass, _SimpleExpression);
            }
            else if (_Criteria != null)
            {
                _EntityList = EntityDao.GetInstance().LoadEntityListWithCriteria(_PersistentClass, _Criteria);
            }
            else
            {
                _EntityList = EntityDao.GetInstance().LoadEntityList(_PersistentClass, _RecordsNumber);
            }
        }

        public IList EntityList
        {
            get { return _EntityList; }
        }
    }

    /// <summary>
    /// The implicit constructor uses the protected parameterless base constructor, so every base
    /// field keeps its default and EntityList is never set.
    /// </summary>
    [Serializable]
    public class LoadEntityListService<T> : LoadEntityListService
    {
        private IList<T> _List;

        public override void Process()
        {
            _List = EntityDao.GetInstance().LoadEntityList<T>();
        }

        public IList<T> List
        {
            get
            {
                return _List;
            }
        }
    }
}
