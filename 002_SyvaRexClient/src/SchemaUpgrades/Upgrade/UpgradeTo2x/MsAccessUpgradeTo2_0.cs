/*
 * Access schema upgrade step that inherits MsAccessSchemaUpgrade's column and constraint helpers.
 */
namespace SyvaRex.Client.SchemaUpgrades.Upgrade.UpgradeTo2x
{
    public class MsAccessUpgradeTo2_0 : MsAccessSchemaUpgrade
    {
        public void UpgradeTo51()
        {
        }
    }
}
