/*
 * Adds a Description text to the generic base entity and exposes it as a WCF data member;
 * DescriptionProperty holds that property's name as a string constant.
 */
using System;
using System.Runtime.Serialization;
using log4net;

namespace SyvaRex.Server.Data.Core.Entity
{
    [Serializable]
    [DataContract]
    public class DescribedGenericBaseEntity : GenericBaseEntity
    {
        public const string DescriptionProperty = "Description";
        protected string _Description;
        [DataMember]
        public virtual string Description
        {
            get { return _Description; }

            set { _Description = value; }
        }

        private static readonly ILog _Log = LogManager.GetLogger(typeof(DescribedGenericBaseEntity));
    }
}
