/*
 * Transfers one system user, linked by RootEntityType to SystemUsersEntity, with each data
 * property naming its entity counterpart through RootPropertyName. Sort positions run Username 0,
 * LastName 1, FirstName 2, Email 3, IsSuperuser 4 and AuthenticationTypeName 5, and Username alone
 * carries an ascending OrderBy of priority 1. Identity, equality and Count come from
 * GenericBaseDTO.
 */
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Enums;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.Security.Enum;
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Security.DTO
{
    [Serializable]
    [DataContract]
    [RootEntityType(typeof(SystemUsersEntity))]
    public class SystemUsersDTO : GenericBaseDTO
    {
        private string _FirstName;

        private string _LastName;

        private string _Username;

        private string _Email;

        private int _AuthenticationType;

        private bool _IsSuperuser;

        /// <summary>
        /// Short form for callers that have no count; it sets Count to 0.
        /// </summary>
        public SystemUsersDTO(object id, string firstName, string lastName, string username,
            string email, int authenticationType, bool isSuperuser)
            : this(id, firstName, lastName, username, email, authenticationType, isSuperuser, 0)
        {
        }

        public SystemUsersDTO(object id, string firstName, string lastName, string username,
            string email, int authenticationType, bool isSuperuser, int count)
        {
            Id = id;
            _FirstName = firstName;
            _LastName = lastName;
            _Username = username;
            _Email = email;
            _AuthenticationType = authenticationType;
            _IsSuperuser = isSuperuser;
            Count = count;
        }

        [RootPropertyName("FirstName")]
        [DataMember]
        [Visible]
        [Sort(2)]
        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }

        [DataMember]
        [Visible]
        [Sort(1)]
        [RootPropertyName("LastName")]
        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }

        [OrderBy(CoreEnums.SortType.Ascending, 1)]
        [RootPropertyName("Username")]
        [DataMember]
        [Visible]
        [Sort(0)]
        public string Username
        {
            get { return _Username; }
            set { _Username = value; }
        }

        [RootPropertyName("Email")]
        [DataMember]
        [Visible]
        [Sort(3)]
        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        /// <summary>
        /// Kept as a raw int and not Visible; the readable form is AuthenticationTypeName.
        /// </summary>
        [RootPropertyName("AuthenticationType")]
        [DataMember]
        public int AuthenticationType
        {
            get { return _AuthenticationType; }
            set { _AuthenticationType = value; }
        }

        [RootPropertyName("IsSuperuser")]
        [DataMember]
        [Visible]
        [Sort(4)]
        public bool IsSuperuser
        {
            get { return _IsSuperuser; }
            set { _IsSuperuser = value; }
        }

        /// <summary>
        /// Computed on every read and not a data member, so it is not serialized; a deserialized
        /// instance recomputes it from AuthenticationType.
        /// </summary>
        [Visible]
        [Sort(5)]
        public string AuthenticationTypeName
        {
            // Casts the int to SecurityEnums.AuthenticationTypes and uses the member name; a value
            // with no defined member yields its decimal digits instead.
            get { return ((SecurityEnums.AuthenticationTypes)_AuthenticationType).ToString(); }
        }
    }
}
