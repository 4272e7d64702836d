/*
 * Flat transfer object for one client session, mapped to ClientSessionsEntity through
 * RootEntityType. Each property names its source with RootPropertyName; the three name fields all
 * read from the session's User association, and ManyToOneProperty names the field on that user.
 * Visible and Sort order the displayed columns as last name, first name, username, start and end.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Security.Entity;

namespace SyvaRex.Server.Data.Security.DTO
{
    [Serializable]
    [RootEntityType(typeof(ClientSessionsEntity))]
    [DataContract]
    public class ClientSessionDTO : GenericBaseDTO
    {
        #region Constructor

        /// <summary>
        /// id goes to the base Id; sessionEnd may be null.
        /// </summary>
        public ClientSessionDTO(object id, DateTime sessionStart, DateTime? sessionEnd, string username, string firstName, string lastName)
        {
            Id = id;
            _SessionStart = sessionStart;
            _SessionEnd = sessionEnd;
            _Username = username;
            _FirstName = firstName;
            _LastName = lastName;
        }

        #endregion

        #region Properties

        private DateTime _SessionStart;
        [RootPropertyName("SessionStart")]
        [DataMember]
        [Visible]
        [Sort(3)]
        public DateTime SessionStart
        {
            get { return _SessionStart; }
            set { _SessionStart = value; }
        }

        /// <summary>
        /// Nullable, unlike SessionStart, so a session without an end value can still be carried.
        /// </summary>
        private DateTime? _SessionEnd;
        [DataMember]
        [RootPropertyName("SessionEnd")]
        [Visible]
        [Sort(4)]
        public DateTime? SessionEnd
        {
            get { return _SessionEnd; }
            set { _SessionEnd = value; }
        }

        private string _Username;
        /// <summary>
        /// Reads User.Username; Sort 2 places it after the last and first name columns.
        /// </summary>
        [RootPropertyName("User")]
        [Sort(2)]
        [Visible]
        [ManyToOneProperty("Username")]
        [DataMember]
        public virtual string Username
        {
            get { return _Username; }
            set { _Username = value; }
        }

        private string _FirstName;
        [RootPropertyName("User")]
        [Visible]
        [ManyToOneProperty("FirstName")]
        [DataMember]
        [Sort(1)]
        public virtual string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }

        private string _LastName;
        [DataMember]
        [ManyToOneProperty("LastName")]
        [Sort(0)]
        [RootPropertyName("User")]
        [Visible]
        public virtual string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }

        #endregion
    }
}
