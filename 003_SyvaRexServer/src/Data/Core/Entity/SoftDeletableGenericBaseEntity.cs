/*
 * Base entity that adds an IsDeleted flag, exposed as a data member, to GenericBaseEntity and
 * implements ISoftDeleteable.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Attributes;
using log4net;

namespace SyvaRex.Server.Data.Core.Entity
{
    [Serializable, DataContract]
    public class SoftDeletableGenericBaseEntity : GenericBaseEntity, ISoftDeleteable
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(SoftDeletableGenericBaseEntity));

        /// <summary>
        /// String constant holding the property's name, so callers can refer to it without writing
        /// the literal.
        /// </summary>
        public const string IsDeletedProperty = "IsDeleted";

        //Members
        protected bool _IsDeleted;

        //Properties
        [DataMember]
        public virtual bool IsDeleted
        {
            get { return _IsDeleted; }
            set { _IsDeleted = value; }
        }
    }
}
