using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Services.Core.Dao;
using System;

namespace SyvaRex.Server.Services.Core.Commands
{
    /// <summary>
    /// Deletes one record of a given type by id. The constructors queue a delete permission check
    /// and a lock entry for that id; the base classes use these before Process runs.
    /// </summary>
    [Serializable]
    public class DeleteEntityService : ALockableSecure, ISecure, IDeleteLockChecking, ILockReleasing, ISecureLockProcessor
    {
        private readonly DeleteEntityServiceAction _Action;

        /// <summary>
        /// Passed to the DAO only for GenericDelete; the DeleteById action does not use it.
        /// </summary>
        private readonly bool _CloseSession;

        private readonly Type _Type;

        private readonly object _Id;

        /// <summary>
        /// Stays null when the four-argument constructor is used, so Process deletes the record
        /// directly.
        /// </summary>
        private readonly string _ParentCollectionName;

        /// <summary>
        /// Creates a new instance of <see cref="DeleteEntityService"/> class.
        /// </summary>
        /// <param name="action">Service Action. If is a <see cref="DeleteEntityServiceAction.GenericDelete"/>
        /// uses the normaly <see cref="I{Entity}Dao.Delete"/> method else if <see cref="DeleteEntityServiceAction.DeleteById"/>
        /// uses the <see cref="I{Entity}Dao.DeleteById"/>.</param>
        /// <param name="closeSession">Pass <see langword="true"/> for close the <see cref="NHibernate.ISession"/> else
        /// <see langword="false"/> for keep alive the <see cref="NHibernate.ISession"/>.</param>
        /// <param name="type">The entity type to delete.</param>
        /// <param name="id">The entity id to delete.</param>
        /// <param name="parentCollectionName">The PROPERTY NAME of the collection with entities to delete.</param>
        public DeleteEntityService(DeleteEntityServiceAction action, bool closeSession, Type type, object id, string parentCollectionName)
        {
            _Action = action;
            _CloseSession = closeSession;
            _Type = type;
            _Id = id;
            _ParentCollectionName = parentCollectionName;
            // Queued in the constructor so CheckPermission, which reads PermissionDataList, sees
            // the delete check without extra setup.
            AddDeletePermissionToCheck(type);
            // Registers the id for CheckLocks, LockObject and ReleaseLocks; a null id is skipped
            // by CheckLocks.
            AddLockData(type, id);
        }

        /// <summary>
        /// Creates a new instance of <see cref="DeleteEntityService"/> class.
        /// </summary>
        /// <param name="action">Service Action. If is a <see cref="DeleteEntityServiceAction.GenericDelete"/>
        /// uses the normaly <see cref="I{Entity}Dao.Delete"/> method else if <see cref="DeleteEntityServiceAction.DeleteById"/>
        /// uses the <see cref="I{Entity}Dao.DeleteById"/>.</param>
        /// <param name="closeSession">Pass <see langword="true"/> for close the <see cref="NHibernate.ISession"/> else
        /// <see langword="false"/> for keep alive the <see cref="NHibernate.ISession"/>.</param>
        /// <param name="type">The entity type to delete.</param>
        /// <param name="id">The entity id to delete.</param>
        public DeleteEntityService(DeleteEntityServiceAction action, bool closeSession, Type type, object id)
        {
            _Action = action;
            _CloseSession = closeSession;
            _Type = type;
            _Id = id;
            AddDeletePermissionToCheck(type);
            AddLockData(type, id);
        }

        /// <summary>
        /// Processes delete entity request.
        /// </summary>
        public override void Process()
        {
            // Any action other than GenericDelete or DeleteById does nothing here.
            if (_Action.Equals(DeleteEntityServiceAction.GenericDelete))
            {
                // A non-null name means the record is removed through that collection property on
                // its parent.
                if (_ParentCollectionName == null)
                {
                    EntityDao.GetInstance().DeleteById(_CloseSession, _Type, _Id);
                }
                else
                {
                    EntityDao.GetInstance().DeleteById(_CloseSession, _Type, _Id, _ParentCollectionName);
                }
            }
            else if (_Action.Equals(DeleteEntityServiceAction.DeleteById))
            {
                // This overload takes no session flag, so _CloseSession has no effect on this
                // path.
                EntityDao.GetInstance().DeleteById(_Type, _Id);
            }
        }
    }
}
