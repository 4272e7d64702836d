// A small replacement for System.Data.SqlServerCe (SQL Server Compact), written for this project;
// it is not the vendor's code. It hands the work on to MySqlConnector: the SQL text is sent to the
// database as written, with its @name parameters.
using System;
using MySqlConnector;

namespace System.Data.SqlServerCe
{
  /// <summary>
  /// One SQL statement on a <see cref="SqlCeConnection"/>.
  /// </summary>
  public sealed class SqlCeCommand
  {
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
      using (MySqlCommand command = new MySqlCommand(_CommandText, _Connection.Connection))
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
