using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.Entity;
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Security.Entity
{
    /// <summary>
    /// History row for one lock: who held it, on which object and session, and from when to when.
    /// </summary>
    [Serializable]
    [DataContract]
    [PrimaryKeyType(typeof(int))]
    public class SystemObjectLockHistoryEntity : GenericBaseEntity
    {
        /// <summary>
        /// Kept as a string so ids of any key type can be stored in one column.
        /// </summary>
        private string _IdObjectInstance;

        /// <summary>
        /// Gets or sets the IdObjectInstance.
        /// </summary>
        /// <value>The IdObjectInstance.</value>
        [DataMember]
        public virtual string IdObjectInstance
        {
            get { return _IdObjectInstance; }
            set { _IdObjectInstance = value; }
        }

        private DateTime _LockBegin;

        /// <summary>
        /// Gets or sets the LockBegin.
        /// </summary>
        /// <value>The LockBegin.</value>
        [DataMember]
        public virtual DateTime LockBegin
        {
            get { return _LockBegin; }
            set { _LockBegin = value; }
        }

        /// <summary>
        /// Nullable; null means the lock has no recorded end.
        /// </summary>
        private DateTime? _LockEnd;

        /// <summary>
        /// Gets or sets the LockEnd.
        /// </summary>
        /// <value>The LockEnd.</value>
        [DataMember]
        public virtual DateTime? LockEnd
        {
            get { return _LockEnd; }
            set { _LockEnd = value; }
        }

        private SystemUsersEntity _SystemUser;

        /// <summary>
        /// Gets or sets the SystemUser.
        /// </summary>
        /// <value>The SystemUser.</value>
        [DataMember]
        public virtual SystemUsersEntity SystemUser
        {
            get { return _SystemUser; }
            set { _SystemUser = value; }
        }

        private SystemObjectsEntity _SystemObject;

        /// <summary>
        /// Gets or sets the SystemObject.
        /// </summary>
        /// <value>The SystemObject.</value>
        [DataMember]
        public virtual SystemObjectsEntity SystemObject
        {
            get { return _SystemObject; }
            set { _SystemObject = value; }
        }

        private ClientSessionsEntity _ClientSession;

        /// <summary>
        /// Gets or sets the ClientSession.
        /// </summary>
        /// <value>The ClientSession.</value>
        [DataMember]
        public virtual ClientSessionsEntity ClientSession
        {
            get { return _ClientSession; }
            set { _ClientSession = value; }
        }
    }
}
