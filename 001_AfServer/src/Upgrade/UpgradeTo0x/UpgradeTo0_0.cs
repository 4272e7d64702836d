/*
 * Upgrade step that inserts one AfUserSettings row for the TaskFont key through the inherited
 * ExecuteUpdate, changing data only.
 */
using System.Security.Cryptography;
using Af.Server.Data.Af.Entity;

namespace Af.Server.Upgrade.UpgradeTo0x
{
  public class UpgradeTo0_0 : SchemaUpgrade
  {
    public void UpgradeTo2()
    {      
      ExecuteUpdate("INSERT INTO AfUserSettings (SettingKey, SettingValue) VALUES ('TaskFont', 'Lucida Handwriting;10pt')");
    } //UpgradeTo0_2
  } //EOC UpgradeTo0_0
} //EO UpgradeTo0x
