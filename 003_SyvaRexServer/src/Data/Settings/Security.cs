using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.Settings;

namespace SyvaRex.Server.Data.Settings
{
    [Serializable]
    [DataContract]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Security : BaseApplicationSettings
    {
        #region Security settings

        /// <summary>
        /// DefaultValue only informs designers and serializers. The field itself starts false, and
        /// so does LockingEnabled; CheckPermissions starts at its default, true.
        /// </summary>
        private bool _InheritsCreate;
        /// <summary>
        /// Gets or sets if Create permission on an object grants every other operation on it
        /// </summary>
        [DataMember]
        [DefaultValue(false)]
        [Description("If set to 'True' all other permissions will be granted if Create permission is set on an object.")]
        public bool InheritsCreate
        {
            get
            {
                return _InheritsCreate;
            }
            set
            {
                this._InheritsCreate = value;
            }
        }

        /// <summary>
        /// Starts true to match the attribute default, so a settings object built without
        /// loading keeps permission checks on.
        /// </summary>
        private bool _CheckPermissions = true;
        /// <summary>
        /// Gets or sets if the system is going to check permissions of the users over the objects in the system
        /// </summary>
        [DataMember]
        [DefaultValue(true)]
        [Description("Enable or disable permission checking for the whole system.")]
        public bool CheckPermissions
    {
      get
      {
        return _CheckPermissions;
      }
      set
      {
        this._CheckPermissions = value;
      }
    }

    /// <summary>
    /// Turns locking on or off for the whole system. Which objects are locked is still set per
    /// object.
    /// </summary>
    private bool _LockingEnabled;
    /// <summary>
    /// Gets or sets if locking is enabled in the system.
    /// This setting defines if locking funtionality is going to be
    /// active for the system, but not what objects is going to be locked.
    /// </summary>
    [DataMember]
    [DefaultValue(true)]
    [Description("Enable or disable locking for all objects. If this setting is set to 'True' the actual locking is defined per object through Role form.")]
    public bool LockingEnabled
    {
      get
      {
        return _LockingEnabled;
      }
      set
      {
        this._LockingEnabled = value;
      }
    }

    /// <summary>
    /// An unset field is 0, not the 60 minutes the attribute reports.
    /// </summary>
    private int _LockTimeoutMinutes;
    /// <summary>
    /// Gets or sets time in which an object is going to be locked.
    /// </summary>
    [DataMember]
    [DefaultValue(60)]
    [Description("Defines the timeout for objects' locking in minutes.")]
    public int LockTimeoutMinutes
    {
      get
      {
        return _LockTimeoutMinutes;
      }
      set
      {
        this._LockTimeoutMinutes = value;
      }
    }
    #endregion
    
    #region ToString
    /// <summary>
    /// Shows the localized caption keyed by the full type name, as seen in property grids.
    /// </summary>
    public override string ToString()
    {
      return LocalizationManager.GetLocalizedText(typeof(Security).FullName);
    }
    #endregion
  }
}
