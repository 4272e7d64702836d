/*
 * A command that, when processed, releases the locks tied to an entity through the LockManager
 * singleton, passing false as the second argument. An entity whose Id is null is skipped and
 * nothing is released.
 */
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Services.Core.Dao;

namespace SyvaRex.Server.Services.Core.Commands
{
    public class ReleaseLockService : ALockableSecure
    {
        private readonly IGenericBaseEntity _GenericBaseEntity;

        public ReleaseLockService(IGenericBaseEntity genericBaseEntity)
        {
            _GenericBaseEntity = genericBaseEntity;
        }

        public override void Process()
        {
            if (_GenericBaseEntity.Id != null)
            {
                SyvaRex.Server.Data.Security.Permissions.LockManager.GetInstance.ReleaseLocks(_GenericBaseEntity, false);       
            }
        }
    }
}
