using System;
using MySqlConnector;
using SyvaRex.Tests.Server;

namespace SyvaRex.Tests.Af
{
    /// <summary>
    /// Reads and changes the Af tables past NHibernate, with a connection of its own, the way a
    /// test sets up rows or checks what the server stored.
    /// </summary>
    internal static class AfDatabase
    {
        public static int Execute(string sql, params MySqlParameter[] parameters)
        {
            using (var connection = new MySqlConnection(LocalServerFixture.ConnectionString))
            {
                connection.Open();
                using (MySqlCommand command = CreateCommand(connection, sql, parameters))
                {
                    return command.ExecuteNonQuery();
                }
            }
        }

        public static object Scalar(string sql, params MySqlParameter[] parameters)
        {
            using (var connection = new MySqlConnection(LocalServerFixture.ConnectionString))
            {
                connection.Open();
                using (MySqlCommand command = CreateCommand(connection, sql, parameters))
                {
                    return command.ExecuteScalar();
                }
            }
        }

        public static MySqlParameter Parameter(string name, object value)
        {
            return new MySqlParameter(name, value);
        }

        private static MySqlCommand CreateCommand(MySqlConnection connection, string sql, MySqlParameter[] parameters)
        {
            MySqlCommand command = connection.CreateCommand();
            command.CommandText = sql;
            command.Parameters.AddRange(parameters);
            return command;
        }
    }
}
