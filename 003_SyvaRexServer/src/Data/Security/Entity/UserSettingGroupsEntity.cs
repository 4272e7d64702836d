/*
 * Persisted entity for a named group of user settings. It holds a name, a friendly name, a
 * description and the set of settings that belong to the group.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Server.Data.Security.Entity
{
    /// <summary>
    /// UserSettingGroupsEntity
    /// </summary>
    [Serializable]
    [DataContract]
    [PrimaryKeyType(typeof(int))]
    public class UserSettingGroupsEntity : GenericBaseEntity
    {
        #region Properties
        private string _Name;
        /// <summary>
        /// Name
        /// </summary>
        [DataMember]
        public virtual string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _FriendlyName;
        /// <summary>
        /// FriendlyName
        /// </summary>
        [DataMember]
        public virtual string FriendlyName
        {
            get { return _FriendlyName; }
            set { _FriendlyName = value; }
        }

        private string _Description;
        /// <summary>
        /// Description
        /// </summary>
        [DataMember]
        public virtual string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Created once and readonly, with only a getter, so callers add or remove items in place
        /// but cannot replace the set, and a new group starts empty. HashSet keeps no duplicates,
        /// judged by the settings entity's equality. The set carries no DataMember, so
        /// data-contract serialization leaves it out.
        /// </summary>
        private readonly ISet<UserSettingsEntity> _UserSettingsSet = new HashSet<UserSettingsEntity>();
        public virtual ISet<UserSettingsEntity> UserSettingsSet
        {
            get { return _UserSettingsSet; }
        }

        #endregion

        public UserSettingGroupsEntity() { }
    }
}
