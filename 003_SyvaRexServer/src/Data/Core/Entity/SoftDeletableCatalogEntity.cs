using System;
using SyvaRex.Server.Data.Core.Utils;
using System.Runtime.Serialization;
using log4net;
using System.Xml.Serialization;
using NHibernate;


namespace SyvaRex.Server.Data.Core.Entity
{
    /// <summary>
    /// Adds a boolean IsDeleted flag to the catalog entity. The flag starts false and is only a
    /// stored field: nothing in this class acts on it. Like the other fields, it is a virtual
    /// DataMember property.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SoftDeletableCatalogEntity : CatalogEntity
    {


        #region MemberVariables

        /// <summary>
        /// Holds the property's name as a string, so callers can refer to the IsDeleted property
        /// without repeating the literal.
        /// </summary>
        public const string IsDeletedProperty = "IsDeleted";
        protected bool _IsDeleted;

        #endregion

        #region Public Properties

        [DataMember]
        public virtual bool IsDeleted
        {
            get
            {
                return _IsDeleted;
            }

            set
            {
                _IsDeleted = value;
            }
        }
        #endregion

        public SoftDeletableCatalogEntity()
        {
        }

        #region logging

        private static readonly ILog _Log = LogManager.GetLogger(typeof(SoftDeletableCatalogEntity));
        #endregion

    }
}
