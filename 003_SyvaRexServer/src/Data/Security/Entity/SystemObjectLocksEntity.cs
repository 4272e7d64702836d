/*
 * Persisted entity for a lock on one instance of a system object. It records which user and which
 * client session hold the lock, the system object involved, the instance id as a string, and when
 * the lock began. The string constants repeat the property names, so other code can name these
 * properties without literal strings. Default names LockBegin.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Server.Data.Security.Entity
{
    [Serializable]
    [DataContract]
    [PrimaryKeyType(typeof(int))]
    [Default("LockBegin")]
    public class SystemObjectLocksEntity : GenericBaseEntity
    {
        #region Properties

        public const string IdObjectInstanceProperty = "IdObjectInstance";
        public const string LockBeginProperty = "LockBegin";
        public const string SystemUserProperty = "SystemUser";
        public const string SystemObjectProperty = "SystemObject";
        public const string ClientSessionProperty = "ClientSession";

        /// <summary>
        /// Kept as a string, so ids are stored as text, as in audit records, where Id.ToString()
        /// fills the field of the same name.
        /// </summary>
        private string _IdObjectInstance;
        /// <summary>
        /// Holds DateTime.MinValue until a value is set.
        /// </summary>
        private DateTime _LockBegin;
        private SystemUsersEntity _SystemUser;
        private SystemObjectsEntity _SystemObject;
        private ClientSessionsEntity _ClientSession;
        #endregion

        #region Public
        
        /// <summary>
        /// Only this property is marked Visible and FilterableField; the others carry DataMember
        /// alone.
        /// </summary>
        [DataMember]
        [Visible]
        [FilterableField]
        public virtual string IdObjectInstance
        {
            get { return _IdObjectInstance; }
            set { _IdObjectInstance = value; }
        }

        [DataMember]
        public virtual DateTime LockBegin
        {
            get { return _LockBegin; }
            set { _LockBegin = value; }
        }

        [DataMember]
        public virtual SystemUsersEntity SystemUser
        {
            get { return _SystemUser; }
            set { _SystemUser = value; }
        }

        [DataMember]
        public virtual SystemObjectsEntity SystemObject
        {
            get { return _SystemObject; }
            set { _SystemObject = value; }
        }

        [DataMember]
        public virtual ClientSessionsEntity ClientSession
        {
            get { return _ClientSession; }
            set { _ClientSession = value; }
        }

        #endregion
    }
}
