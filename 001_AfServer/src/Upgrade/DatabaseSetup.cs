using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Reflection;
using Af.Server.Data.Af.Entity;
using Af.Server.Data.Enumerations;
using Af.Server.Upgrade.UpgradeTo0x;
using log4net;
using NHibernate;
using NHibernate.Tool.hbm2ddl;
using SyvaRex.Server.Common.Core.Utils;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.Request;

namespace Af.Server.Upgrade
{
  /// <summary>
  /// Prepares the database before the program uses it; the local client's UpgradeDatabase hook and
  /// the server host call Run at start-up. A database without the framework's tables gets the
  /// schema of the mappings (IRequestContext.CreateNewDatabaseSchema) and the seed rows of
  /// SeedData.sql; a database that has them keeps its rows. Then the Af schema upgrade runs on a
  /// database that has not had it yet.
  /// </summary>
  public static class DatabaseSetup
  {
    private static readonly ILog _Log = LogManager.GetLogger(typeof(DatabaseSetup));

    /// <summary>
    /// A table of the framework's schema; a database without it is taken as empty.
    /// </summary>
    private const string FrameworkTable = "SYSTEM_USERS";

    private const string SeedDataResource = "Af.Server.Upgrade.SeedData.sql";

    public static void Run()
    {
      // The local client calls this before it registers the server factory itself.
      if (AXServerFactory.GetInstance() == null)
      {
        AXServerFactory.Register();
      }
      IRequestContext requestContext = AXServerFactory.GetInstance().CreateRequestContext();

      if (!HasFrameworkTables(requestContext))
      {
        _Log.Info("The database has no " + FrameworkTable + " table: creating the schema and loading the seed data.");
        requestContext.CreateNewDatabaseSchema();
        // The next RequestContext.GetInstance call, the one in TransactionProcessor, exports the
        // schema on this thread's session; the seed rows then go in within one transaction.
        TransactionProcessor.Execute(LoadSeedData);
      }
      else
      {
        requestContext.CloseSession();
      }

      // Af schema upgrade step: it runs once, on a database without the TaskFont row that
      // UpgradeTo0_0.UpgradeTo2 inserts.
      if (!HasTaskFontSetting(requestContext))
      {
        _Log.Info("The AfUserSettings table has no TaskFont row: running the Af schema upgrade.");
        new UpgradeTo0_0().UpgradeTo2();
      }
    }

    private static bool HasTaskFontSetting(IRequestContext requestContext)
    {
      try
      {
        return requestContext.CurrentSession.Get<AfUserSettingsEntity>(AfEnumerations.UserSettingsKeys.TaskFont.ToString()) != null;
      }
      finally
      {
        requestContext.CloseSession();
      }
    }

    private static bool HasFrameworkTables(IRequestContext requestContext)
    {
      DbConnection connection = requestContext.CurrentSession.Connection;
      var metadata = new DatabaseMetadata(connection, requestContext.Dialect);
      // Looked up in the connection's own database: without it MariaDB answers for every database
      // on the server.
      return metadata.GetTableMetadata(FrameworkTable, connection.Database, null, false) != null;
    }

    private static void LoadSeedData()
    {
      IRequestContext requestContext = AXServerFactory.GetInstance().CreateRequestContext();
      ISession session = requestContext.CurrentSession;
      foreach (string statement in ReadStatements())
      {
        using (DbCommand command = session.Connection.CreateCommand())
        {
          requestContext.CurrentTransaction.Enlist(command);
          command.CommandText = statement;
          command.ExecuteNonQuery();
        }
      }
    }

    /// <summary>
    /// The statements of the embedded seed file: comment lines (--) are skipped, and a line ending
    /// with ';' ends a statement.
    /// </summary>
    private static IList<string> ReadStatements()
    {
      IList<string> statements = new List<string>();
      using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(SeedDataResource))
      using (TextReader reader = new StreamReader(stream))
      {
        string statement = string.Empty;
        string line;
        while ((line = reader.ReadLine()) != null)
        {
          line = line.Trim();
          if (line.Length == 0 || line.StartsWith("--"))
          {
            continue;
          }
          statement += (statement.Length == 0 ? string.Empty : " ") + line;
          if (statement.EndsWith(";"))
          {
            statements.Add(statement.Substring(0, statement.Length - 1));
            statement = string.Empty;
          }
        }
      }
      return statements;
    }
  }
}
