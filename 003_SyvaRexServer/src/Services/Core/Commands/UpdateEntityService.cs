/*
 * A command that saves an entity through EntityDao's Update, with the checks it needs registered
 * up front in the constructor. An entity with a null Id counts as new and needs create permission.
 * Otherwise it needs write permission and lock data keyed by its type and Id.
 */
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Services.Core.Dao;
using System;

namespace SyvaRex.Server.Services.Core.Commands
{
    [Serializable]
    public class UpdateEntityService : ALockableSecure
    {
        private readonly IGenericBaseEntity _GenericBaseEntity;

        /// <summary>
        /// Update or Create constructor
        /// </summary>
        public UpdateEntityService(IGenericBaseEntity genericBaseEntity)
        {
            _GenericBaseEntity = genericBaseEntity;
            Type _EntityType = genericBaseEntity.GetType();
            if (genericBaseEntity.Id == null)
            {
                AddCreatePermissionToCheck(_EntityType);
            }
            else
            {
                AddWritePermissionToCheck(_EntityType);
                AddLockData(_EntityType, genericBaseEntity.Id);
            }
        }

        public override void Process()
        {
            // Update is called for new and existing entities alike; only the constructor's choice
            // of checks differs.
            EntityDao.GetInstance().Update(_GenericBaseEntity);
        }

        /// <summary>
        /// GenericBaseEntity
        /// </summary>
        public IGenericBaseEntity GenericBaseEntity
        {
            get { return _GenericBaseEntity; }
        }
    }
}
