/*
 * Serializable transfer object for one user setting, linked by RootEntityType to
 * AfUserSettingsEntity; it carries the inherited Id and a setting value that RootPropertyName maps
 * to the entity's SettingValue.
 */
using System;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Core.DTO;
using Af.Server.Data.Af.Entity;

namespace Af.Server.Data.Af.DTO{
  [Serializable]
  [RootEntityType(typeof(AfUserSettingsEntity))]
  public class AfUserSettingsDTO : GenericBaseDTO
  {
    #region constants
    public const string AfUserSettingsDTOName = "AfUserSettingsDTO";
    public const string DataKeyNames = "";
    public const string SettingValuePropertyName = "SettingValue";
    #endregion

    private string _SettingValue;

    /// <summary>
    /// This is the only constructor, so every instance starts with both an id and a value; neither
    /// is checked for null.
    /// </summary>
    public AfUserSettingsDTO(string id, string settingValue)
    {
      Id = id;
      _SettingValue = settingValue;
    }

    [Visible]
    [Sort(1)]
    [RootPropertyName("SettingValue")]
    public virtual string SettingValue
    {
      get
      {
        return _SettingValue;
      }
      set
      {
        _SettingValue = value;
      }
    }
  }
}
