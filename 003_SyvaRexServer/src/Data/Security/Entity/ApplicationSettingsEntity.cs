using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Server.Data.Security.Entity
{
    /// <summary>
    /// Object representing a single application setting of a group, with its value; the value is
    /// shared by every user (compare UserSettingsEntity, whose values are kept per user).
    /// </summary>
    [Serializable]
    [DataContract]
    [PrimaryKeyType(typeof(int))]
    public class ApplicationSettingsEntity : GenericBaseEntity
    {
        private ApplicationSettingGroupsEntity _ApplicationSettingGroup;
        private string _Description;
        private string _FriendlyName;

        /// <summary>
        /// With the group name, Name forms the key "Group.Name" that connects a stored value to a
        /// settings property.
        /// </summary>
        private string _Name;
        private string _SettingValue;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ApplicationSettingsEntity()
        {
        }

        [DataMember]
        public virtual ApplicationSettingGroupsEntity ApplicationSettingGroup
        {
            get { return _ApplicationSettingGroup; }
            set { _ApplicationSettingGroup = value; }
        }

        [DataMember]
        public virtual string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [DataMember]
        public virtual string FriendlyName
        {
            get { return _FriendlyName; }
            set { _FriendlyName = value; }
        }

        [DataMember]
        public virtual string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        [DataMember]
        public virtual string SettingValue
        {
            get { return _SettingValue; }
            set { _SettingValue = value; }
        }
    }
}
