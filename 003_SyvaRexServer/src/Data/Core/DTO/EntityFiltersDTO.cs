/*
 * Data transfer object for a filter, tied to EntityFiltersEntity through RootEntityType; it
 * carries the inherited Id and a Name.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Server.Data.Core.DTO
{
    [Serializable]
    [DataContract]
    [RootEntityType(typeof(EntityFiltersEntity))]
    public class EntityFiltersDTO : GenericBaseDTO
    {
        #region Constants And Fields
        public const string EntityFiltersDTOName = "EntityFiltersDTO";
        public const string NamePropertyName = "Name";
        public const string DataKeyNames = "";

        private string _Name;
        #endregion

        #region Constructor
        /// <summary>
        /// This is the only constructor, so every instance starts with an Id and a name, which may
        /// be null.
        /// </summary>
        public EntityFiltersDTO(int id, string name)
        {
            Id = id;
            _Name = name;
        }

        #endregion

        /// <summary>
        /// RootPropertyName links this property to the entity's Name through the NamePropertyName
        /// constant; Sort carries the value 1.
        /// </summary>
        [RootPropertyName(NamePropertyName)]
        [Visible]
        [DataMember]
        [Sort(1)]
        public virtual string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
            }
        }

    }
}
