/*
 * Role entity holding a name plus two sets, one of user-role links and one of permissions, and it
 * implements IAuditable. Both sets are created once and exposed as get-only properties, so callers
 * change their contents but cannot replace them. Name is marked for NHibernate.Search indexing and
 * as filterable, and ToString returns it, giving null until a name is assigned.
 */
using System;
using System.Collections.Generic;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Audit.Entity;
using ValidationAttributes = SyvaRex.Server.Common.Attributes.Validation;
using System.Runtime.Serialization;
using SyvaRex.Server.Data.Core.Entity;
using NHibernate.Search.Attributes;

namespace SyvaRex.Server.Data.Security.Entity
{
    [Serializable]
    [DataContract]
    [PrimaryKeyType(typeof(Int32))]
    [Default("Name")]
    public class SystemRolesEntity : GenericBaseEntity, IAuditable
    {		
		public const string NameProperty = "Name";        
        
        private string _Name;
        /// <summary>
        /// HashSet uses the element types' Equals and GetHashCode, so duplicate entries collapse
        /// only as those methods define equality.
        /// </summary>
        private readonly ISet<SystemUsersInRolesEntity> _SystemUsersInRolesSet = new HashSet<SystemUsersInRolesEntity>();
        private readonly ISet<SystemPermissionsEntity> _SystemPermissionsSet = new HashSet<SystemPermissionsEntity>();


        #region Constructors

        public SystemRolesEntity() { }
        #endregion


        #region Properties

        
        
        [DataMember]
        [Visible]
        [FilterableField]
        [Field]
        public virtual string Name
        {
            get { return _Name; }
            set {                
                    _Name = value;
            }
        }
        
       
        public virtual ISet<SystemUsersInRolesEntity> SystemUsersInRolesSet
        {
            get { return _SystemUsersInRolesSet; }
        }
        
       
        public virtual ISet<SystemPermissionsEntity> SystemPermissionsSet
        {
            get { return _SystemPermissionsSet; }
        }

        #endregion

        #region Methods		
        
        public override string ToString()
        {
            return _Name;
        }

        #endregion
    }
}
