/*
 * Persistent entity for one user setting: a string primary key, declared by PrimaryKeyType, plus a
 * filterable SettingValue of up to 100 characters, which the Default attribute names.
 */
using System;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Data.Core.Entity;

namespace Af.Server.Data.Af.Entity{
  [Serializable]
  [Default("SettingValue")]
  [PrimaryKeyType(typeof(string))]
  public class AfUserSettingsEntity : GenericBaseEntity
  {
    #region constants
    public const string AfUserSettingsEntityName = "AfUserSettingsEntity";
    public const string SettingValueProperty = "SettingValue";
    #endregion

    #region instance variables
    private string _SettingValue;
    #endregion

	
    #region properties

    /// <summary>
    /// Overridden only to add attributes that mark the key as required, visible and assigned; the
    /// value itself stays in the base class.
    /// </summary>
    [Required]
    [Visible]
    [AssigningId]
    public override object Id
    {
      get { return base.Id; }
      set { base.Id = value; }
    }

    [Visible]
    [Sort(1)]
    [FieldLength(100)]
    [FilterableField]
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

		
    #endregion

  }
}
