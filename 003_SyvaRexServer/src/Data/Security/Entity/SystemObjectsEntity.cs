using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Security.DTO;

namespace SyvaRex.Server.Data.Security.Entity
{
    /// <summary>
    /// Contiene datos básicos de un objeto del sistema (ej: Utilidad), sus tipos de lock posibles y 2 enumeradores (LockType y SystemObjectType)
    /// en donde est'an los tipos posibles del objeto en cuestión
    /// </summary>
    [Serializable]
    [DataContract]
    [PrimaryKeyType(typeof(int))]
    [Default("Name")]
    public class SystemObjectsEntity : GenericBaseEntity
    {
        #region Public Constants

        /// <summary>
        /// Property name constants let criteria and mappings refer to fields without literal
        /// strings.
        /// </summary>
        public const string SystemObjectEntityName = "SystemObjectsEntity";
        public const string NameProperty = "Name";
        public const string LockTypeProperty = "LockType";
        public const string SystemObjectTypeProperty = "SystemObjectType";
        public const string DescriptionProperty = "Description";
        #endregion
        #region Constructors

        /// <summary>
        /// The parameterless constructor is left in place for the persistence layer and for
        /// serialization.
        /// </summary>
        public SystemObjectsEntity(){}

        public SystemObjectsEntity(string name)
        {
            _Name = name;
        }
        #endregion
        #region Generated Atributes

        private int _SystemObjectType;
        private string _Name;
        private int _LockType;
        private string _Description;
        #endregion
        #region Public Properties

        /// <summary>
        /// Nombre del objeto del sistema
        /// </summary>
        [DataMember]
        [Visible]
        [Required]
        [FilterableField]
        [FieldLength(500)]
        public virtual string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Descripción del objeto.
        /// </summary>
        [DataMember]
        [Visible]
        [Required]
        [FilterableField]
        [FieldLength(200)]
        public virtual string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Tipo de lock del objeto, este campo se encuentra referenciado de acuerdo a LockTypeEnumerator
        /// </summary>
        [DataMember]
        [Visible]
        [Required]
        [FilterableField]
        [FieldLength(200)]
        public virtual int LockType
        {
            get { return _LockType; }
            set { _LockType = value; }
        }

        /// <summary>
        /// Tipo del objeto del sistema, este campo se encuentra referenciado de acuerdo a 
        /// SystemObjectTypeEnumerator
        /// </summary>
        [DataMember]
        [Visible]
        [Required]
        [FilterableField]
        public virtual int SystemObjectType
        {
            get { return _SystemObjectType; }
            set { _SystemObjectType = value; }
        }
        #endregion
        #region One to Many Relations

        /// <summary>
        /// Lista total de permisos para este objeto del sistema.
        /// </summary>
        public virtual ISet<SystemPermissionsEntity> SystemPermissionsSet
        {
            get { return _SystemPermissionsSet; }
        }
        
        /// <summary>
        /// Lista total de locks para este objeto del sistema.
        /// </summary>
		[Sort(3)]
		[OneToMany(typeof(SystemObjectLocksDTO), "SystemObject",false)]
        public virtual ISet<SystemObjectLocksEntity> SystemObjectLocksSet
        {
            get { return _SystemObjectLocksSet; }
        }
        
        /// <summary>
        /// Lista histórica de éste objeto con usuarios.
        /// </summary>
        public virtual ISet<SystemObjectLockHistoryEntity> SystemObjectLockHistorySet
        {
            get { return _SystemObjectLockHistorySet; }
        }
        #endregion
        #region Relations

        /// <summary>
        /// Sets are created up front and exposed read-only, so callers add and remove members but
        /// never replace the collection; an entity therefore never holds a null set.
        /// </summary>
        private readonly ISet<SystemPermissionsEntity> _SystemPermissionsSet = new HashSet<SystemPermissionsEntity>();
        private readonly ISet<SystemObjectLocksEntity> _SystemObjectLocksSet = new HashSet<SystemObjectLocksEntity>();
        private readonly ISet<SystemObjectLockHistoryEntity> _SystemObjectLockHistorySet = new HashSet<SystemObjectLockHistoryEntity>();

        #endregion
        #region Overriden Methods

        /// <summary>
        /// Returns null for an entity that has no name yet.
        /// </summary>
        public override string ToString()
        {
            return _Name;
        }
        #endregion
    }
}
