/*
 * Holds one public connection string field and nothing else.
 */
namespace SyvaRex.Client.SchemaUpgrades.Upgrade
{
	public class DatabaseSchema
	{
		#region Constructor & Destructor
        public string ConnectionString;
		#endregion Constructor & Destructor

	}
}
