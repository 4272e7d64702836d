/*
 * Provides an identity, a version number and value equality for entities. Two entities are equal
 * when the string forms of their Ids match; while an Id is null, a per-instance random GUID string
 * stands in for it. GetHashCode follows the same choice, so equal entities hash alike under one Id
 * state.
 */
using System;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Common.Attributes;
using System.Runtime.Serialization;
using log4net;

namespace SyvaRex.Server.Data.Core.Entity
{
    /// <summary>
	/// GenericBaseEntity contains the implementation for IGenericBaseEntity.
	/// </summary>
    [Serializable, DataContract()]
    public class GenericBaseEntity: IGenericBaseEntity
	{	
		public const string IdProperty = "Id";
        protected object _Id;
        protected int _Version;
        private string _ComparingGuid;

        private static readonly ILog _Log = LogManager.GetLogger(typeof(GenericBaseEntity));

		public GenericBaseEntity()
		{
            // Each new instance gets its own random GUID, so two entities without an Id are
            // unequal unless they are the same object or share a copied ComparingGuid.
            _ComparingGuid = Guid.NewGuid().ToString();
		}

        [DataMember]
        public virtual object Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [DataMember]
        public virtual int Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        [DataMember]
        public virtual string ComparingGuid
        {
            get { return _ComparingGuid; }
            set { _ComparingGuid = value; }
        }


        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (obj.Equals(DBNull.Value)) return false;
            if (ReferenceEquals(this, obj)) return true;
            GenericBaseEntity entity = obj as GenericBaseEntity;
            if (entity == null) return false;
            // Comparing string forms makes an Id of int 5 equal to an Id of string "5". An entity
            // with an Id is compared by that Id against the other entity's GUID when the other has
            // none.
            string objIDValue = entity.Id != null ? entity.Id.ToString() : entity.ComparingGuid;
            string thisIDValue = _Id != null ? _Id.ToString() : _ComparingGuid;
            bool rs = objIDValue.Equals(thisIDValue);
            return rs;
        }

        public override int GetHashCode()
        {
            // The hash changes once Id is assigned, so an entity stored in a hashed collection
            // before getting an Id is hashed differently afterwards.
            int hash = _Id != null ? _Id.GetHashCode() : _ComparingGuid.GetHashCode();
            return hash;
        }

	}
}
