/*
 * Describes one client session as the user it belongs to, a start time and an end time that may be
 * null, serialized as a data contract.
 */
using System;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Enums;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyvaRex.Server.Data.Security.Entity
{
    [Serializable, PrimaryKeyType(typeof(Int32)), DataContract, ReadOnlyObject]
    public class ClientSessionsEntity : GenericBaseEntity
    {
        /// <summary>
        /// These constants hold the exact names of the properties below, for code that refers to
        /// them by string. Renaming a property means changing its constant as well.
        /// </summary>
        public const string SessionEndProperty = "SessionEnd";
        public const string SessionStartProperty = "SessionStart";
        public const string UserProperty = "User";

        private SystemUsersEntity _User;
        private DateTime _SessionStart;
        private DateTime? _SessionEnd;

        public ClientSessionsEntity()
        {
        }

        /// <summary>
        /// The Sort arguments number the three properties 0, 1 and 2 in declaration order.
        /// </summary>
        [Sort(0), FilterableField, ManyToOneProperty("Username"), Visible, DataMember]
        public virtual SystemUsersEntity User
        {
            get { return this._User; }
            set { this._User = value; }
        }

        [Format(SyvaRex.Server.Common.Core.Enums.CoreEnums.FormatType.GeneralDateShortTime), Visible, FilterableField, Sort(1), DataMember]
        public virtual DateTime SessionStart
        {
            get { return this._SessionStart; }
            set { this._SessionStart = value; }
        }

        /// <summary>
        /// Unlike SessionStart, this is nullable, so a session can exist with no end time set.
        /// </summary>
        [Format(SyvaRex.Server.Common.Core.Enums.CoreEnums.FormatType.GeneralDateShortTime), Visible, FilterableField, Sort(2), DataMember]
        public virtual DateTime? SessionEnd
        {
            get { return this._SessionEnd; }
            set { this._SessionEnd = value; }
        }
    }
}
