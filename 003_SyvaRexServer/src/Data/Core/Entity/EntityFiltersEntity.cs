/*
 * Persists a saved filter: a name, a memo description, a filter definition string, a sharing flag,
 * and links to a system object and a system user; it implements IAuditable. The Name and
 * FilterDefinition setters reject null with a BusinessException. Description only declares
 * Required and still accepts null in its setter.
 */
using System;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Audit.Entity;
using ValidationAttributes = SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Data.Security.Entity;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Core.Exceptions;

namespace SyvaRex.Server.Data.Core.Entity
{
    [Serializable]
    [DataContract]
    [PrimaryKeyType(typeof(Int32))]
    public class EntityFiltersEntity : GenericBaseEntity, IAuditable
    {
        public const String DescriptionProperty = "Description";
        public const String NameProperty = "Name";

        private String _Description;
        private string _FilterDefinition;
        private bool _IsShared;
        private String _Name;
        private SystemObjectsEntity _SystemObject;
        private SystemUsersEntity _SystemUser;


        #region Properties

        /// <summary>
        /// SystemObject has no DataMember, so data-contract serialization leaves it out.
        /// </summary>
        public virtual SystemObjectsEntity SystemObject
        {
            get { return _SystemObject; }
            set { _SystemObject = value; }
        }



        [DataMember]
        [UseMemoField]
        [ValidationAttributes.Required]
        [Visible]
        [Sort(2)]
        public virtual String Description
        {
            get { return _Description; }
            set { _Description = value; }
        }


        [DataMember]
        public virtual string FilterDefinition
        {
            get
            {
                return _FilterDefinition;
            }
            set
            {
                // Null throws with the key FilterDefinitionRequired and leaves the previous value
                // in place, while an empty string is accepted.
                if (value == null)
                {
                    throw new BusinessException("FilterDefinitionRequired", "FilterDefinition must not be null.");
                }
                _FilterDefinition = value;
            }
        }

        /// <summary>
        /// Sort values give the display order: Name 0, IsShared 1, Description 2.
        /// </summary>
        [DataMember]
        [Visible]
        [Sort(1)]
        public virtual bool IsShared
        {
            get { return _IsShared; }
            set { _IsShared = value; }
        }

        /// <summary>
        /// FieldLength(100) and Required are only declared; the setter checks for null alone, so a
        /// name longer than 100 characters is still stored here.
        /// </summary>
        [DataMember]
        [FieldLength(100)]
        [ValidationAttributes.Required]
        [Visible]
        [Sort(0)]
        public virtual String Name
        {
            get { return _Name; }
            set
            {
                if (value == null)
                {
                    throw new BusinessException("NameRequired", "Name must not be null.");
                }
                _Name = value;
            }
        }

        [DataMember]
        [ManyToOneProperty("Username")]
        public virtual SystemUsersEntity SystemUser
        {
            get { return _SystemUser; }
            set { _SystemUser = value; }
        }


        #endregion


    }
}
