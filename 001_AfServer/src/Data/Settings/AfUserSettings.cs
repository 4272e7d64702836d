/*
 * Per-user settings that add two data-contract strings, the global appearance theme and the NavBar
 * paint style name, to BaseUserSettings.
 */
using System;
using SyvaRex.Server.Data.Core.Settings;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Af.Server.Data.Settings
{
  [Serializable]
  [DataContract]
  public class AfUserSettings : BaseUserSettings
  {    
    private string _GlobalAppearance;
    private string _NavBarPaintStyleName;

    /// <summary>
    /// ReadOnly(true) and DefaultValue are descriptive metadata: the setter stays public and the
    /// field starts as null. Black matches a GlobalAppearanceOptions member.
    /// </summary>
    [Description("Default appearance theme name (not used for core Microsoft UI controls).")]
    [DefaultValue("Black")]
    [DataMember]
    [ReadOnly(true)]
    public string GlobalAppearance
    {
      get { return _GlobalAppearance; }
      set { _GlobalAppearance = value; }
    }
    
    [DefaultValue("Default")]
    [DataMember]
    [Description("PaintStyleName, a DevExpress NavBar property. See DevExpress documentation for possible values.")]
    public string NavBarPaintStyleName
    {
      get { return _NavBarPaintStyleName; }
      set { _NavBarPaintStyleName = value; }
    }
    
  } //EO AfUserSettings
} //EO Af.Server.Data.Settings
