/*
 * Reads and writes the schema version kept in the NcDbInfo table. It uses OLE DB when the
 * application context reports an Access database and SqlClient otherwise. Each helper opens its
 * own connection from the shared DatabaseSchema connection string, runs one command and lets the
 * using block dispose that connection, so no connection state carries over between calls.
 * SetVersion sends its UPDATE and INSERT text through the non-query helpers, while GetVersion
 * reads the value directly and turns any failure into -1.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data;
using System.Reflection;

using log4net;
using SyvaRex.Client.Common;
using SyvaRex.Client.SchemaUpgrades;
using ApplicationEngine = SyvaRex.Client.Common.ApplicationEngine;

namespace SyvaRex.Client.SchemaUpgrades
{
    public class DatabaseScriptsUtils
    {
        /// <summary>
        /// Logger keyed to the declaring type, found through reflection on the current method.
        /// </summary>
        static readonly ILog _Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns the affected-row count from ExecuteNonQuery, which SetVersion uses to tell an
        /// empty NcDbInfo table from one that already has a row.
        /// </summary>
        public static int ExecuteOleDblNonQuery( String cmdText )
        {
            int rowsAffected = 0;
            using( OleDbConnection oleDblConn = new OleDbConnection( SchemaUpgrades.Upgrade.DatabaseTablesLoader.DatabaseSchema.ConnectionString ) )
            {
                OleDbCommand cmd = new OleDbCommand( cmdText, oleDblConn );
                // If ExecuteNonQuery throws, the Close call is skipped, but the using block still
                // disposes the connection.
                cmd.Connection.Open();
                rowsAffected = cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }
            return rowsAffected;
        }

        public static void ExecuteOleDblQuery( String cmdText )
        {
            using( OleDbConnection oleDblConn = new OleDbConnection( SchemaUpgrades.Upgrade.DatabaseTablesLoader.DatabaseSchema.ConnectionString ) )
            {
                OleDbCommand cmd = new OleDbCommand( cmdText, oleDblConn );
                cmd.Connection.Open();
                OleDbDataReader DbInfoRow = cmd.ExecuteReader();
            }
        }

        public static int ExecuteMsSqlNonQuery( String readText )
        {
            using( SqlConnection sqlConn = new SqlConnection( SchemaUpgrades.Upgrade.DatabaseTablesLoader.DatabaseSchema.ConnectionString ) )
            {
                SqlCommand cmd = new SqlCommand( readText, sqlConn );
                cmd.Connection.Open();
                // Returning from inside the using block still disposes the connection once the row
                // count has been read.
                return cmd.ExecuteNonQuery();
            }
        }

        public static void ExecuteMsSqlQuery( String readText )
        {
            using( SqlConnection sqlConn = new SqlConnection( SchemaUpgrades.Upgrade.DatabaseTablesLoader.DatabaseSchema.ConnectionString ) )
            {
                SqlCommand cmd = new SqlCommand( readText, sqlConn );
                cmd.Connection.Open();
                SqlDataReader DbInfoRow = cmd.ExecuteReader();
            }
        }

        /// <summary>
        /// The same connection string feeds both providers, so it must suit whichever provider
        /// DbType selects.
        /// </summary>
        public static void SetVersion( int applicationRequestedDbVersion )
        {
            if( ApplicationEngine.NcApplicationContext.DbType == DbConnProvidersManager.Access )
            {
                // This UPDATE has no WHERE clause, so it sets every row in NcDbInfo.
                String SetVersionText = @"UPDATE NcDbInfo SET DbVersion = " + applicationRequestedDbVersion;
                int rowsAffected = ExecuteOleDblNonQuery( SetVersionText );
                // Only an empty table yields 0 rows here. For example, calling with 7 on an empty
                // table updates nothing, so INSERT INTO NcDbInfo( DbVersion ) VALUES (7) follows.
                if( rowsAffected == 0 )
                {
                    // Initialize version.
                    String InsertVersionText = @"INSERT INTO NcDbInfo( DbVersion ) VALUES (" + applicationRequestedDbVersion + ")";
                    ExecuteOleDblNonQuery( InsertVersionText );
                }
            }
            else
            {
                String SetVersionText =
                    @"UPDATE NcDbInfo SET DbVersion = " + applicationRequestedDbVersion;

                int rowsAffected = ExecuteMsSqlNonQuery( SetVersionText );
                // The SQL Server branch uses the same update-then-insert order, so the table holds
                // the requested version after either path succeeds.
                if( rowsAffected == 0 )
                {
                    // Initialize version.
                    String InsertVersionText =
                        @"INSERT INTO NcDbInfo (DbVersion) VALUES (" + applicationRequestedDbVersion + ")";
                    ExecuteMsSqlNonQuery( InsertVersionText );
                }
            }
        }

        /// <summary>
        /// Returns DbVersion from the first row of NcDbInfo, or -1 when opening, querying or
        /// parsing fails.
        /// </summary>
        public static int GetVersion()
        {

            int version = 0;
            if( ApplicationEngine.NcApplicationContext.DbType == DbConnProvidersManager.Access )
            {
                // DB_TYPE_ACCESS
                String selectCommand = "SELECT DbVersion FROM NcDbInfo";
                using( OleDbConnection oleDblConn = new OleDbConnection( SchemaUpgrades.Upgrade.DatabaseTablesLoader.DatabaseSchema.ConnectionString ) )
                {
                    OleDbCommand cmd;
                    try
                    {
                        cmd = new OleDbCommand( selectCommand, oleDblConn );
                        cmd.Connection.Open();
                        // ExecuteScalar gives null for an empty table, so ToString throws and the
                        // catch returns -1. A DBNull value turns into an empty string that
                        // int.Parse rejects, which also ends in -1.
                        version = int.Parse( cmd.ExecuteScalar().ToString() );
                    }
                    catch( Exception ex )
                    {
                        // The exception goes to the console, not to _Log, before the -1 result is
                        // returned.
                        Console.WriteLine( ex );
                        return -1;
                    }
                }
            }
            else
            {
                // DB_TYPE_MSSQL
                String selectCommand = "SELECT DbVersion FROM NcDbInfo";
                using( SqlConnection sqlConn = new SqlConnection( SchemaUpgrades.Upgrade.DatabaseTablesLoader.DatabaseSchema.ConnectionString ) )
                {
                    try
                    {
                        SqlCommand cmd = new SqlCommand( selectCommand, sqlConn );
                        cmd.Connection.Open();
                        // Parsing here matches the Access branch, so a missing or null DbVersion
                        // also yields -1 rather than 0.
                        version = int.Parse( cmd.ExecuteScalar().ToString() );
                    }
                    catch( Exception ex )
                    {
                        Console.WriteLine( ex );
                        return -1;
                    }
                }
            }
            // This is reached only after a successful parse, so the initial 0 is never returned
            // unless 0 is the stored value.
            return version;
        }
    }
}
