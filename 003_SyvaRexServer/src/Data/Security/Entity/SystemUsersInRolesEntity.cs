/*
 * Links one user entity to one role entity, inheriting Id, Version and Id-based equality from
 * GenericBaseEntity. The class carries the PrimaryKeyType attribute with Int32.
 */
using System;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Common.Core.Exceptions;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Utils;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Security.Entity
{
    /// <summary>
	/// The SystemUsersInRolesEntity entity.
	/// </summary>
    [Serializable, PrimaryKeyType(typeof(Int32)), DataContract()]
	public class SystemUsersInRolesEntity : GenericBaseEntity
	{
        private SystemUsersEntity _SystemUser;
        private SystemRolesEntity _SystemRole;

		public SystemUsersInRolesEntity()
		{
		}


        /// <summary>
        /// DataMember includes the linked user, and below the linked role, in data-contract
        /// serialization of this entity.
        /// </summary>
        [DataMember]
        public virtual SystemUsersEntity SystemUser
        { 
            get {return _SystemUser;}
            set {_SystemUser = value;}
        }

        [DataMember]
        public virtual SystemRolesEntity SystemRole
        { 
            get {return _SystemRole;}
            set {_SystemRole = value;}
        }

    }
}
