/*
 * Application-wide settings that add one data-contract member, the NavBar paint style kind, to
 * BaseApplicationSettings.
 */
using System;
using SyvaRex.Server.Data.Core.Settings;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Af.Server.Data.Settings
{
  [Serializable]
  [DataContract]
  public class AfApplicationSettings : BaseApplicationSettings
  {    
    private string _NavBarPaintStyleKind;

    /// <summary>
    /// DefaultValue only describes the default; the backing field starts as null until something
    /// assigns it.
    /// </summary>
    [Description("PaintStyleKind, a DevExpress NavBar property. Possible values: Default, ExplorerBar, NavigationPane, SideBar.")]
    [DataMember]
    [DefaultValue("Default")]

    public string NavBarPaintStyleKind
    {
      get { return _NavBarPaintStyleKind; }
      set { _NavBarPaintStyleKind = value; }
    }

  } //EO AfApplicationSettings
} //EO Af.Server.Data.Settings
