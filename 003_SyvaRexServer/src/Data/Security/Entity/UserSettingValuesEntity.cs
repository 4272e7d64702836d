/*
 * Serializable, data-contract entity holding one setting value as a string for a pair of user
 * setting and system user, with an int primary key declared through PrimaryKeyType.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Common.Attributes;

namespace SyvaRex.Server.Data.Security.Entity
{
    [Serializable, DataContract]
    [PrimaryKeyType(typeof(int))]
    public class UserSettingValuesEntity : GenericBaseEntity
    {
        //Members
        private UserSettingsEntity _UserSetting;
        /// <summary>
        /// Together with _UserSetting, this reference says which setting the stored string belongs
        /// to and for whom.
        /// </summary>
        private SystemUsersEntity _SystemUser;
        private string _SettingValue;

        //Constructors
        public UserSettingValuesEntity() { }

        //Properties
        [DataMember]
        public virtual UserSettingsEntity UserSetting
        {
            get { return _UserSetting; }
            set { _UserSetting = value; }
        }
        [DataMember]
        public virtual SystemUsersEntity SystemUser
        {
            get { return _SystemUser; }
            set { _SystemUser = value; }
        }
        [DataMember]
        public virtual string SettingValue
        {
            get { return _SettingValue; }
            set { _SettingValue = value; }
        }
    }
}
