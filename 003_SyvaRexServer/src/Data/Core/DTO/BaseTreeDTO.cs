/*
 * Carries one node of a tree for transfer: an Id inherited from GenericBaseDTO, a parent id, a
 * display name, entity type tags for node and parent, a selection flag and an image index. TId and
 * TIdParent build type-prefixed keys from these on each read and are not data members, so they are
 * never sent. Equality and hashing still come from the base class and use Id alone.
 */
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Core.DTO
{
    /// <summary>
    /// Generic BaseTreeDTO class.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BaseTreeDTO : GenericBaseDTO
    {
        public const string EntityParentTypeProperty = "EntityParentType";

        public const string EntityTypeProperty = "EntityType";

        public const string IdParentProperty = "IdParent";

        public const string ImageIndexProperty = "ImageIndex";

        public const string NameProperty = "Name";

        public const string TIdParentProperty = "TIdParent";

        public const string TIdProperty = "TId";

        protected string _EntityParentType;

        protected string _EntityType;

        protected object _IdParent;

        protected int _ImageIndex;

        protected string _Name;

        protected bool _Selected;

        public BaseTreeDTO()
        {
        }

        public BaseTreeDTO(object id, object idParent, string name)
        {
            Id = id;
            _IdParent = idParent;
            _Name = name;
        }

        /// <summary>
        /// Passes a boxed 0 as parent, not null, so TIdParent returns EntityParentType followed by
        /// "0" rather than null; with no parent type set that is just "0".
        /// </summary>
        public BaseTreeDTO(object id, string name)
            : this(id, 0, name)
        {
        }

        [DataMember]
        public object IdParent
        {
            get { return _IdParent; }
            set { _IdParent = value; }
        }

        public string TId
        {
            // A null EntityType concatenates as empty text: EntityType "Folder" with Id 5 gives
            // "Folder5", and with no type just "5".
            get { return _EntityType + Id; }
        }

        public string TIdParent
        {
            get
            {
                if (_IdParent != null)
                {
                    return _EntityParentType + _IdParent;
                }
                return null;
            }
        }

        [DataMember]
        public virtual string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [DataMember]
        public string EntityType
        {
            get { return _EntityType; }
            set { _EntityType = value; }
        }

        [DataMember]
        public string EntityParentType
        {
            get { return _EntityParentType; }
            set { _EntityParentType = value; }
        }

        [DataMember]
        public bool Selected
        {
            get { return _Selected; }
            set { _Selected = value; }
        }

        [DataMember]
        public int ImageIndex
        {
            get { return _ImageIndex; }
            set { _ImageIndex = value; }
        }
    }
}
