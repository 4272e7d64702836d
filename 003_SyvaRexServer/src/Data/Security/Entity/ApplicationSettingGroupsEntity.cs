/*
 * Entity for a named group of application settings, with an int primary key declared by attribute,
 * a name, a friendly name, a description and the set of settings in the group.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.Entity;

#endregion

namespace SyvaRex.Server.Data.Security.Entity
{
    [Serializable]
    [DataContract]
    [PrimaryKeyType(typeof(int))]
    public class ApplicationSettingGroupsEntity : GenericBaseEntity
    {
        #region Fields

        #region Private and protected

        private string _Name;
        private string _FriendlyName;
        private string _Description;

        /// <summary>
        /// Created once with the entity and never replaced; callers change the group by adding to
        /// or removing from this set.
        /// </summary>
        private readonly ISet<ApplicationSettingsEntity> _ApplicationSettingsSet = new HashSet<ApplicationSettingsEntity>();

        #endregion

        #endregion

        #region Constructor

        public ApplicationSettingGroupsEntity()
        {
        }

        #endregion

        #region Public properies

        [DataMember]
        public virtual string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        [DataMember]
        public virtual string FriendlyName
        {
            get
            {
                return _FriendlyName;
            }
            set
            {
                _FriendlyName = value;
            }
        }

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

        /// <summary>
        /// Has no DataMember attribute, so the settings set is not part of the data contract; only
        /// the three strings are.
        /// </summary>
        public virtual ISet<ApplicationSettingsEntity> ApplicationSettingsSet
        {
            get
            {
                return _ApplicationSettingsSet;
            }
        }

        #endregion
    }
}
