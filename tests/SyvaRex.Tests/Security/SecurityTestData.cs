using System;
using System.Collections;
using System.Collections.Generic;
using MySqlConnector;
using SyvaRex.Server.Services;
using SyvaRex.Tests.Server;

namespace SyvaRex.Tests.Security
{
    /// <summary>
    /// Users and roles made through SecurityFacade (as the administration forms do) and reads of
    /// the database past NHibernate, for the security tests.
    /// </summary>
    internal static class SecurityTestData
    {
        public const string Password = "Secret1";

        /// <summary>A name no other test uses: the database lives for the whole test run.</summary>
        public static string NewName(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>A new user with the password Password, in the given roles; returns its id.</summary>
        public static object CreateUser(LocalServerFixture server, string username, bool isSuperuser, params int[] roleIds)
        {
            return new SecurityFacade().SaveOrUpdateSystemUser(server.Login(), null, username, server.Encrypt(Password),
                "First", "Last", username + "@localhost", 0, isSuperuser, new List<int>(roleIds));
        }

        /// <summary>Logs the user in with the password Password; returns the session the facades take.</summary>
        public static object Login(LocalServerFixture server, string username)
        {
            return new SecurityFacade().Login(username, server.Encrypt(Password), false).IdSession;
        }

        /// <summary>
        /// A new role holding the users and the permissions (GenericBaseEntityPermissionsDTO,
        /// ActionPermissionsDTO) given; returns its id.
        /// </summary>
        public static int CreateRole(LocalServerFixture server, string name, IList userIds, IList entityPermissions, IList actionPermissions)
        {
            return (int)new SecurityFacade().SaveOrUpdateSystemRole(server.Login(), null, name, userIds, entityPermissions,
                new ArrayList(), actionPermissions, new ArrayList());
        }

        /// <summary>The id of the system object with that name.</summary>
        public static int SystemObjectId(string name)
        {
            return Convert.ToInt32(Scalar("SELECT Id FROM SYSTEM_OBJECTS WHERE Name = @p0", name));
        }

        /// <summary>The first column of the first row of the query; the values are its parameters @p0, @p1, ...</summary>
        public static object Scalar(string sql, params object[] values)
        {
            using (var connection = new MySqlConnection(LocalServerFixture.ConnectionString))
            {
                connection.Open();
                using (MySqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    for (int i = 0; i < values.Length; i++)
                    {
                        command.Parameters.AddWithValue("@p" + i, values[i]);
                    }
                    object value = command.ExecuteScalar();
                    return value is DBNull ? null : value;
                }
            }
        }
    }
}
