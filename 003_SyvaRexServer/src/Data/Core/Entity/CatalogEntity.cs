/*
 * Adds a string Code to the named-and-described entity. Code is exposed as a virtual property and
 * marked DataMember, so it is part of the WCF data contract.
 */
using System;
using SyvaRex.Server.Data.Core.Utils;
using System.Runtime.Serialization;
using log4net;
using System.Xml.Serialization;
using NHibernate;

namespace SyvaRex.Server.Data.Core.Entity
{
    [Serializable]
    [DataContract]
    public class CatalogEntity : NamedAndDescribedGenericBaseEntity
    {

        /// <summary>
        /// Holds the property's name as a string, so callers can refer to the Code property without
        /// repeating the literal.
        /// </summary>
        public const string CodeProperty = "Code";

        protected String _Code;

        [DataMember]
        public virtual string Code
        {
            get
            {
                return _Code;
            }

            set
            {
                _Code = value;
            }
        }

        public CatalogEntity()
        {
        }

        #region logging

        private static readonly ILog _Log = LogManager.GetLogger(typeof(CatalogEntity));
        #endregion
    }
}
