using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Data.Audit.Entity;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Server.Data.Security.Entity
{
    /// <summary>
    /// Object representing a user.
    /// </summary>
    [DataContract]
    [PrimaryKeyType(typeof(int))]
    [Default("Username")]
    [Serializable]
    public class SystemUsersEntity : SoftDeletableGenericBaseEntity, IComparable, IAuditable
    {
        /// <summary>
        /// Property name constants for use in queries and criteria, so the names do not have to be
        /// typed as strings.
        /// </summary>
        public const string FirstNameProperty = "FirstName";
        public const string LastNameProperty = "LastName";
        public const string UsernameProperty = "Username";
        public const string PasswordProperty = "Password";
        public const string EmailProperty = "Email";
        public const string IsSuperuserProperty = "IsSuperuser";
        public const string AuthenticationTypeProperty = "AuthenticationType";
        public const string FiltersProperty = "Filters";
        public const string DateCreatedProperty = "DateCreated";

        private DateTime _DateCreated;
        private string _Email;
        private string _FirstName;
        private int _AuthenticationType;
        private bool _IsSuperuser;
        private string _LastName;
        /// <summary>
        /// Starts empty, not null, so an unset password reads as "".
        /// </summary>
        private string _Password = "";
        private readonly ISet<SystemUsersInRolesEntity> _SystemUsersInRolesSet = new HashSet<SystemUsersInRolesEntity>();
        private string _Username;
        private readonly ISet<UserSettingValuesEntity> _UserSettingValuesSet = new HashSet<UserSettingValuesEntity>();
        /// <summary>
        /// Saved filters owned by this user. EntityFiltersDao adds new filters to this set when it
        /// saves them.
        /// </summary>
        private readonly ISet<EntityFiltersEntity> _Filters = new HashSet<EntityFiltersEntity>();

        /// <summary>
        /// Default constructor
        /// </summary>
        public SystemUsersEntity()
        {
        }

        /// <summary>
        /// Returns a <see cref="SystemUsersEntity"/> representing the anonymous user.
        /// </summary>
        public static SystemUsersEntity CreateAnonymousUser()
        {
            // The anonymous user is made a superuser and is not persisted here; its DateCreated is
            // the moment it is built.
            return new SystemUsersEntity
                       {
                           Username = "Anonymous",
                           IsSuperuser = true,
                           DateCreated = DateTime.Now
                       };
        }

        [DataMember]
        public virtual DateTime DateCreated
        {
            get { return _DateCreated; }
            set { _DateCreated = value; }
        }

        [FilterableField]
        [Visible]
        [Required]
        [DataMember]
        [FieldLength(250)]
        public virtual string Username
        {
            get { return _Username; }
            set { _Username = value; }
        }

        [DataMember]
        public virtual string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        [DataMember]
        [FilterableField]
        [Visible]
        [FieldLength(200)]
        [Required]
        public virtual string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }

        [DataMember]
        [FilterableField]
        [Visible]
        [FieldLength(200)]
        [Required]
        public virtual string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }

        [DataMember]
        [FilterableField]
        [Visible]
        [FieldLength(200)]
        [Required]
        public virtual string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        public virtual ISet<SystemUsersInRolesEntity> SystemUsersInRolesSet
        {
            get { return _SystemUsersInRolesSet; }
        }

        public virtual ISet<UserSettingValuesEntity> UserSettingValuesSet
        {
            get { return _UserSettingValuesSet; }
        }

        [DataMember]
        [Visible]
        [Required]
        public virtual bool IsSuperuser
        {
            get { return _IsSuperuser; }
            set { _IsSuperuser = value; }
        }

        [DataMember]
        public virtual int AuthenticationType
        {
            get { return _AuthenticationType; }
            set { _AuthenticationType = value; }
        }

        /// <summary>
        /// Read-only reference; change its contents instead of replacing the set.
        /// </summary>
        public virtual ISet<EntityFiltersEntity> Filters { get { return _Filters; } }

        #region Overrides

        /// <summary>
        /// Gets a string representation of the user.
        /// </summary>
        /// <returns>The username.</returns>
        public override string ToString()
        {
            return Username;
        }

        #endregion

        #region IComparable Members
        /// <summary>
        /// Compares the current object with another object of the same type.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared. The return value has the following meanings: Value Meaning Less than zero This object is less than the <paramref name="obj"/> parameter.Zero This object is equal to <paramref name="obj"/>. Greater than zero This object is greater than <paramref name="obj"/>. 
        /// </returns>
        /// <param name="obj">An object to compare with this object.</param>
        public virtual int CompareTo(object obj)
        {
            // Users are ordered by Username. A non-user argument compares as equal, and a null
            // Username on this instance throws.
            if (obj is SystemUsersEntity)
            {
                var entity = (SystemUsersEntity)obj;
                return Username.CompareTo(entity.Username);
            }
			return 0;
        }
        #endregion
    }
}
