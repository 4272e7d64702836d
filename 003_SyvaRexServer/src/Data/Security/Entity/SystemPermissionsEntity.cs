/*
 * Persisted entity with an int primary key that links a system role to a system object together
 * with an operation type. All three members are plain data-contract properties.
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
    public class SystemPermissionsEntity : GenericBaseEntity
    {
        #region Fields

        private SystemRolesEntity _SystemRole;
        private SystemObjectsEntity _SystemObject;
        /// <summary>
        /// A plain int whose values are not defined in this type; it is 0 until set.
        /// </summary>
        private int _OperationType;

        #endregion

        #region Public

        [DataMember]
        public virtual SystemRolesEntity SystemRole
        {
            get { return _SystemRole; }
            set { _SystemRole = value; }
        }

        [DataMember]
        public virtual SystemObjectsEntity SystemObject
        {
            get { return _SystemObject; }
            set { _SystemObject = value; }
        }

        [DataMember]
        public virtual int OperationType
        {
            get { return _OperationType; }
            set { _OperationType = value; }
        }

        #endregion
    }
}
