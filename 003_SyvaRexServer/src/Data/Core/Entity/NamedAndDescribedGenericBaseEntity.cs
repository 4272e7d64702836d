/*
 * Adds a free-text Description to the named entity. It follows the same pattern as Code: a
 * protected backing field, a virtual DataMember property, and a name constant.
 */
using System;
using SyvaRex.Server.Data.Core.Utils;
using System.Runtime.Serialization;
using log4net;
namespace SyvaRex.Server.Data.Core.Entity
{
    [Serializable]
    [DataContract]
    public class NamedAndDescribedGenericBaseEntity : NamedGenericBaseEntity
    {

        /// <summary>
        /// Holds the property's name as a string, so callers can refer to the Description property
        /// without repeating the literal.
        /// </summary>
        public const string DescriptionProperty = "Description";

        protected String _Description;


        [DataMember]
        public virtual string Description
        {
            get
            {
                return _Description;
            }

            set
            {
                _Description = value;
            }
        }

        public NamedAndDescribedGenericBaseEntity()
        {
        }

        #region logging

        private static readonly ILog _Log = LogManager.GetLogger(typeof(NamedAndDescribedGenericBaseEntity));
        #endregion
    }
}
