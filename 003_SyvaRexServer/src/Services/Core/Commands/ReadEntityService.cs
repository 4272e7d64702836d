using System;
using System.Collections;
using System.Collections.Generic;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Services.Core.Dao;

namespace SyvaRex.Server.Services.Core.Commands
{
    /// <summary>
    /// Reads an entity (LoadEntityOnly), its master detail context with the data sources of its
    /// visible many-to-one properties (LoadDetail), or one of its one-to-many collections
    /// (LoadOneToManyCollection). Read permission on the type is checked; a detail loaded for
    /// editing also locks the record.
    /// </summary>
    [Serializable]
    public class ReadEntityService : ALockableSecure, ISecure, ILocking, ISecureLockProcessor, IServiceProcessor
    {
        private readonly ReadEntityServicesActions _Action;
        private readonly int _Index;
        private readonly Type _PersistentClass;
        private readonly object _Id;
        private readonly int _StartRowIndex;
        private readonly int _MaxResults;
        private readonly SortedDictionary<int, EntityAttributesData> _VisibleProperties;
        private readonly string _CollectionName;
        private readonly IGenericBaseEntity _ParentEntity;

        private object _Entity;
        private MasterDetailContext _Context;
        private ICollection _OneToManyCollection;

        /// <summary>
        /// Reads one entity by type and id, without a lock.
        /// </summary>
        public ReadEntityService(Type persistentClass, object id)
        {
            _Action = ReadEntityServicesActions.LoadEntityOnly;
            _PersistentClass = persistentClass;
            _Id = id;
            AddReadPermissionToCheck(persistentClass);
        }

        /// <summary>
        /// Reads the one-to-many collection with the given property name of the entity.
        /// </summary>
        public ReadEntityService(IGenericBaseEntity entity, string collectionName)
        {
            _Action = ReadEntityServicesActions.LoadOneToManyCollection;
            _ParentEntity = entity;
            _PersistentClass = entity.GetType();
            _CollectionName = collectionName;
            AddReadPermissionToCheck(_PersistentClass);
        }

        /// <summary>
        /// Reads the master detail context of the entity: the detail collections from
        /// startRowIndex (-1: all rows) and the data sources of the visible many-to-one
        /// properties. With shouldLock the record is locked for the caller.
        /// </summary>
        public ReadEntityService(ReadEntityServicesActions action, int index, Type persistentClass, object id, int startRowIndex, int maxResults,
                                 SortedDictionary<int, EntityAttributesData> visibleProperties, string collectionName, bool shouldLock)
        {
            _Action = action;
            _Index = index;
            _PersistentClass = persistentClass;
            _Id = id;
            _StartRowIndex = startRowIndex;
            _MaxResults = maxResults;
            _VisibleProperties = visibleProperties;
            _CollectionName = collectionName;
            AddReadPermissionToCheck(persistentClass);
            if (shouldLock)
            {
                AddLockData(persistentClass, id);
            }
        }

        public override void Process()
        {
            if (ReadEntityServicesActions.LoadOneToManyCollection.Equals(_Action))
            {
                _OneToManyCollection = EntityDao.GetInstance().GetOneToManyCollection(_ParentEntity, _CollectionName);
            }
            else if (ReadEntityServicesActions.LoadDetail.Equals(_Action))
            {
                _Context = EntityDao.GetInstance().Load(_Index, _PersistentClass, _Id, _StartRowIndex, _MaxResults, _CollectionName);
                _Entity = _Context.ParentEntity;
                if (_VisibleProperties != null && _VisibleProperties.Count > 0)
                {
                    var dataSourcesService = new ManyToOneDataSourcesService(ManyToOneDataSourcesServiceAction.Default, _PersistentClass, _VisibleProperties);
                    _Context.ManyToOneDataSourcesMap = new Dictionary<string, IList>(dataSourcesService.GetManyToOneDataSources(new List<string>()));
                }
            }
            else
            {
                _Entity = EntityDao.GetInstance().Load(_PersistentClass, _Id);
            }
        }

        /// <summary>
        /// Null until Process has run.
        /// </summary>
        public object Entity
        {
            get { return _Entity; }
        }

        public MasterDetailContext Context
        {
            get { return _Context; }
        }

        public ICollection OneToManyCollection
        {
            get { return _OneToManyCollection; }
        }
    }
}
