using System.Data.OleDb;

namespace SyvaRex.Client.SchemaUpgrades.Upgrade
{
    public class DatabaseTablesLoader
    {
        /// <summary>
        /// Static and shared by all upgrades; it must be set before any upgrade method runs,
        /// because each one reads its connection string.
        /// </summary>
        public static DatabaseSchema DatabaseSchema;
    }
}
