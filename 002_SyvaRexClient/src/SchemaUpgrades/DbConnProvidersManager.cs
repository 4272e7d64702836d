/*
 * Display names of database connection types, held as public static string fields.
 */
using System.Data.Common;

namespace SyvaRex.Client.SchemaUpgrades
{
    public class DbConnProvidersManager
    {
        /// <summary>
        /// These are static fields rather than const, so they are read at run time instead of being
        /// compiled into callers.
        /// </summary>
        public static string
        Access = "Microsoft Access",
        SqlServer = "SQL Server",
        SqlServerTrusted = "SQL Server - Trusted",
        SqlServer2005ExpressServerTrusted = "SQL Server 2005 Express - Trusted",
        SqlServer2005ExpressServer = "SQL Server 2005 Express",
        SqlServer2005ServerTrusted = "SQL Server 2005 - Trusted",
        SqlServer2005Server = "SQL Server 2005";
    }
}
