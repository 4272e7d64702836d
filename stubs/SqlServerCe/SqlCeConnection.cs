// A small replacement for System.Data.SqlServerCe (SQL Server Compact), written for this project;
// it is not the vendor's code. It hands the work on to MySqlConnector: the connection string is a
// MySqlConnector connection string for the MariaDB database the server uses.
using System;
using MySqlConnector;

namespace System.Data.SqlServerCe
{
  /// <summary>
  /// A connection to the database named by a MySqlConnector connection string.
  /// </summary>
  public sealed class SqlCeConnection : IDisposable
  {
    private readonly MySqlConnection _Connection;

    public SqlCeConnection(string connectionString)
    {
      _Connection = new MySqlConnection(connectionString);
    } //EO SqlCeConnection

    internal MySqlConnection Connection
    {
      get { return _Connection; }
    }

    public void Open()
    {
      _Connection.Open();
    } //EO Open

    public void Dispose()
    {
      _Connection.Dispose();
    } //EO Dispose

  } //EOC SqlCeConnection
} //EO namespace System.Data.SqlServerCe
