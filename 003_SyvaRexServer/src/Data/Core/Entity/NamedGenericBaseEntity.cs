/*
 * Base entity that adds a serializable Name to GenericBaseEntity; the backing field is protected,
 * so subclasses can assign it without going through the virtual setter.
 */
using System;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Audit.Entity;
using ValidationAttributes = SyvaRex.Server.Common.Attributes.Validation;
using log4net;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyvaRex.Server.Data.Core.Entity
{
    [Serializable]
    [DataContract]
    public class NamedGenericBaseEntity : GenericBaseEntity
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(NamedGenericBaseEntity));

        /// <summary>
        /// Holds the property's name as text, for code that refers to Name by string.
        /// </summary>
        public const string NameProperty = "Name";

        protected string _Name;


        #region Properties

        [DataMember]
        public virtual string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        #endregion        
    }
}
