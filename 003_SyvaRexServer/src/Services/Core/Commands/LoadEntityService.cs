/*
 * Service command that loads one persisted entity by type and id. The constructor registers, with
 * the ALockableSecure base, a read permission check for the type and lock data for the type and
 * id. Process loads the entity through EntityDao, and Entity holds the result.
 */
using System;
using NHibernate;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Data.Security.Permissions;
using SyvaRex.Server.Data.Core.Request;

namespace SyvaRex.Server.Services.Core.Commands
{
    [Serializable]
    public class LoadEntityService : ALockableSecure , IServiceProcessor
    {
        #region Members
        #region Public
        #endregion

        #region Protected

        #endregion

        #region Private
        private readonly Type _PersistentClass;
        private readonly object _Id;
        private object _Entity;
        #endregion
        #endregion

        #region ctors
        public LoadEntityService(Type persistentClass, object id)
        {
            _PersistentClass = persistentClass;
            _Id = id;
            // Registered at construction, so the checks and lock data exist before Process is
            // called.
            AddReadPermissionToCheck(persistentClass);
            AddLockData(persistentClass, id);
        }

        #endregion

        #region Methods

        #region Public

        public override void Process()
        {
            // Entity stays null until Process runs and then holds whatever EntityDao.Load returns
            // for the stored type and id.
            _Entity = EntityDao.GetInstance().Load(_PersistentClass, _Id);
        }

        #endregion

        #region Protected

        #endregion

        #region private
        #endregion
        #endregion

        #region Properties
        #region Public

        public object Entity
        {
            get { return _Entity; }
            set { _Entity = value; }
        }

        #endregion

        #region Protected

        #endregion

        #region Private

        #endregion
        #endregion

    }
}
