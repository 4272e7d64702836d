// A small replacement for System.Data.SqlServerCe (SQL Server Compact), written for this project;
// it is not the vendor's code. It hands the work on to MySqlConnector: the SQL text is sent to the
// database as written, with its @name parameters; only SQL Server's ALTER COLUMN form is sent as
// MariaDB's MODIFY.
using System;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.SqlServerCe
{
  /// <summary>
  /// One SQL statement on a <see cref="SqlCeConnection"/>.
  /// </summary>
  public sealed class SqlCeCommand
  {
    // "ALTER TABLE t ALTER COLUMN c <type> NOT NULL" changes a column in SQL Server Compact; MariaDB
    // says "ALTER TABLE t MODIFY c <type> NOT NULL".
    private static readonly Regex AlterColumn = new Regex(@"^(\s*ALTER\s+TABLE\s+\S+\s+)ALTER\s+COLUMN\s", RegexOptions.IgnoreCase);

    private readonly string _CommandText;
    private readonly SqlCeConnection _Connection;
    private readonly SqlCeParameterCollection _Parameters = new SqlCeParameterCollection();

    public SqlCeCommand(string commandText, SqlCeConnection connection)
    {
      _CommandText = commandText;
      _Connection = connection;
    } //EO SqlCeCommand

    public SqlCeConnection Connection
    {
      get { return _Connection; }
    }

    public SqlCeParameterCollection Parameters
    {
      get { return _Parameters; }
    }

    /// <summary>
    /// A new parameter that is not yet in <see cref="Parameters"/>.
    /// </summary>
    public SqlCeParameter CreateParameter()
    {
      return new SqlCeParameter();
    } //EO CreateParameter

    /// <summary>
    /// Runs the statement on the open connection and returns the number of rows it changed.
    /// </summary>
    public int ExecuteNonQuery()
    {
      using (MySqlCommand command = new MySqlCommand(AlterColumn.Replace(_CommandText, "$1MODIFY "), _Connection.Connection))
      {
        foreach (SqlCeParameter parameter in _Parameters.Items)
        {
          command.Parameters.Add(parameter.ToMySqlParameter());
        }
        return command.ExecuteNonQuery();
      }
    } //EO ExecuteNonQuery

  } //EOC SqlCeCommand
} //EO namespace System.Data.SqlServerCe
