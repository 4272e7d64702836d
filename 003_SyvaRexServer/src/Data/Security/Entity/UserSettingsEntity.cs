/*
 * Describes one definable user setting: its name, display name, description, default value and
 * group, plus the per-user values stored for it. SettingsDao matches stored values to
 * settings-object properties by a "Group.Name" key, where Group is the part of the group name
 * before the first comma. When a user has no value for a setting, SettingsDao creates one from
 * DefaultValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Server.Data.Security.Entity
{
    /// <summary>
    /// Object representing a single setting for a group.
    /// </summary>
    /// <remarks>
    /// For example.
    /// Group: General. 
    /// <list type="bullet">
    /// <item>Setting 1: ShowEnvironmentVariables</item>
    /// <item>Setting 2: UseExperimentalFeatures</item>
    /// </list>
    /// 
    /// Group: Display 
    /// <list type="bullet">
    /// <item>Setting 1: ShowUnexecutableTransitions</item>
    /// <item>Setting 2: ShowAllLocations</item>
    /// </list>
    /// </remarks>
    [Serializable]
    [DataContract]
    [PrimaryKeyType(typeof (int))]
    public class UserSettingsEntity : GenericBaseEntity
    {
        /// <summary>
        /// Kept as text and copied unchanged into SettingValue of every per-user value that
        /// AddUserSettingValuesWithDefaults creates.
        /// </summary>
        private string _DefaultValue;
        private string _Description;
        private string _FriendlyName;

        /// <summary>
        /// Forms the second half of the lookup key; for example, group name "Display,x" and Name
        /// "ShowAllLocations" give "Display.ShowAllLocations".
        /// </summary>
        private string _Name;
        private UserSettingGroupsEntity _UserSettingGroup;
        /// <summary>
        /// Created here and readonly, so it is never null; SettingsDao adds each new per-user value
        /// to it, and the property exposes it without a setter.
        /// </summary>
        private readonly ISet<UserSettingValuesEntity> _UserSettingValuesSet = new HashSet<UserSettingValuesEntity>();

        /// <summary>
        /// Default constructor
        /// </summary>
        public UserSettingsEntity()
        {
        }

        [DataMember]
        public virtual UserSettingGroupsEntity UserSettingGroup
        {
            get { return _UserSettingGroup; }
            set { _UserSettingGroup = value; }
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
        public virtual string DefaultValue
        {
            get { return _DefaultValue; }
            set { _DefaultValue = value; }
        }

        public virtual ISet<UserSettingValuesEntity> UserSettingValuesSet
        {
            get { return _UserSettingValuesSet; }
        }
    }
}
