/*
 * Command that saves one entity through EntityDao and then locks it. The checks it queues depend
 * on the Id at construction. A null Id asks for create permission on the entity's runtime type. An
 * existing Id asks for write permission and records lock data for that type and Id.
 */
using System;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Data.SystemData;
using SyvaRex.Server.Services.Core.Dao;
using NHibernate.Linq;

namespace SyvaRex.Server.Services.Core.Commands
{
    [Serializable]
    public class SaveService : ALockableSecure
    {
        private readonly IGenericBaseEntity _GenericBaseEntity;
        private readonly string _ParentCollectionName;

        public SaveService(IGenericBaseEntity baseEntity) :this(baseEntity,null)
        {
        }

        /// <summary>
        /// baseEntity must not be null. Its Id is read only here, so the queued checks reflect the
        /// entity's state at construction, not at Process.
        /// </summary>
        public SaveService(IGenericBaseEntity baseEntity, String parentCollectionName)
        {
            _GenericBaseEntity = baseEntity;
            _ParentCollectionName = parentCollectionName;
            if (baseEntity.Id == null)
            {
                AddCreatePermissionToCheck(baseEntity.GetType());
            }
            else
            {
                AddWritePermissionToCheck(baseEntity.GetType());
                AddLockData(baseEntity.GetType(), baseEntity.Id);
            }
        }

        public override void Process()
        {    
            // With a parent collection name, the Save overload that takes it is used; otherwise a
            // plain save.
            if (_ParentCollectionName == null)
            {
                EntityDao.GetInstance().Save(_GenericBaseEntity);
            }
            else
            {
                EntityDao.GetInstance().Save(_GenericBaseEntity, _ParentCollectionName); 
            }
            // Locks by class plus assembly name (the system object's name) and the Id after
            // saving, so a new entity is locked under its new Id.
            LockManager.GetInstance.LockObject(ReflectionManager.GetInstance().CreateClassPlusAssemblyName(_GenericBaseEntity.GetType()), _GenericBaseEntity.Id);
        }

        public IGenericBaseEntity GenericBaseEntity
        {
            get { return _GenericBaseEntity; }
        }
    }
}
