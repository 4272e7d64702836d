/*
 * Base transfer object whose identity is a single untyped Id, with a Count value carried alongside
 * it; Equals and GetHashCode both depend on Id only.
 */
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Core.DTO
{
    [Serializable]
    [DataContract]
    public class GenericBaseDTO : IGenericBaseDTO
    {
        public static readonly string _DTOCountSuffix = "DTOCount";

        public const string IdProperty = "Id";

        private int _Count;

        protected object _Id;

        public GenericBaseDTO()
        {
        }

        public GenericBaseDTO(object id)
        {
            _Id = id;
        }

        #region IGenericBaseDTO Members

        [DataMember]
        public virtual object Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [DataMember]
        public int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }

        #endregion

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Accepts any GenericBaseDTO subclass, so DTOs of different types sharing an Id
            // compare equal, and two instances with null Ids are equal too; Count is ignored.
            return obj is GenericBaseDTO && Equals(((GenericBaseDTO)obj)._Id, _Id);
        }

        public override int GetHashCode()
        {
            // A null Id hashes to 0, matching Equals.
            return _Id == null ? 0 : _Id.GetHashCode();
        }
    }
}
