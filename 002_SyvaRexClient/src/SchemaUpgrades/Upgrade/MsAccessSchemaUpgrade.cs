/*
 * Exposes one static, shared schema whose connection string the Access upgrades read.
 */
using System;
using System.Data.OleDb;

namespace SyvaRex.Client.SchemaUpgrades.Upgrade
{
    public class MsAccessSchemaUpgrade : SchemaUpgrade
    {
        /// <summary>
        /// Opens a fresh connection for each statement; the using block closes it even if
        /// ExecuteNonQuery throws.
        /// </summary>
        protected override void ExecuteUpdate(String sql)
        {
            using (OleDbConnection con = new OleDbConnection(DatabaseTablesLoader.DatabaseSchema.ConnectionString))
            {
                OleDbCommand command = new OleDbCommand(sql, con);
                command.Connection.Open();
                command.ExecuteNonQuery();
                command.Connection.Close();
            }
        }

        protected override void AddBooleanColumn(String tableName, String columnName, Boolean value)
        {
            // The column starts nullable so the ALTER can run on a table that already has rows;
            // NOT NULL is applied only after the UPDATE below has filled them.
            ExecuteUpdate("ALTER TABLE " + tableName + " ADD "
                          + columnName
                          + " bit null");

            using (OleDbConnection con = new OleDbConnection(DatabaseTablesLoader.DatabaseSchema.ConnectionString))
            {
                OleDbCommand command;
                command = new OleDbCommand("UPDATE " + tableName
                                           + " SET "
                                           + columnName
                                           + " =@PrmValue",
                                                   con);
                OleDbParameter prmValue = command.CreateParameter();

                // OLE DB binds parameters by position rather than by name, so this one parameter
                // fills the single @PrmValue placeholder.
                prmValue = command.Parameters.Add(new OleDbParameter("@PrmValue", OleDbType.Boolean));
                prmValue.Value = value;
                command.Connection.Open();
                command.ExecuteNonQuery();
            }

            AlterBooleanColumnNotNull(tableName, columnName, OleDbType.Boolean);
        }

        /// <summary>
        /// Always writes bit and does not use the type argument; it is virtual so a subclass can
        /// emit different DDL.
        /// </summary>
        protected virtual void AlterBooleanColumnNotNull(String tableName, String columnName, OleDbType type)
        {
            ExecuteUpdate("ALTER TABLE " + tableName + " ALTER COLUMN "
                          + columnName + " bit NOT NULL");
        }

        protected virtual void AlterColumnNotNull(String tableName, String columnName, OleDbType type)
        {
            // The OleDbType enum is written by its name, so OleDbType.Date puts "Date" into the
            // SQL.
            ExecuteUpdate("ALTER TABLE " + tableName + " ALTER COLUMN "
                          + columnName + " " + type + " NOT NULL");
        }

        protected override void CreateForeignKeyConstraint(String tableName, string constraintName, String foreignKeyColumnName,
                                        string referencedTableName, String referencedKeyColumnName)
        {
            ExecuteUpdate("ALTER TABLE " + tableName + " ADD CONSTRAINT " +
                          constraintName + " FOREIGN KEY (" + foreignKeyColumnName + ") REFERENCES " +
                          referencedTableName + "(" + referencedKeyColumnName + ")");
        }

        protected override void AddDateTimeColumn(String tableName, string columnName, DateTime value, bool notNull)
        {
            // DateTime.MinValue means "no initial value"; combined with notNull, the existing rows
            // would stay null under a NOT NULL column, so the call is rejected before any schema
            // change.
            if (value == DateTime.MinValue && notNull)
                throw new InvalidOperationException("Adding column with NOT NULL requires an initial value!");

            ExecuteUpdate("ALTER TABLE " + tableName + " ADD "
                          + columnName
                          + " datetime null");
            // Without an initial value, every existing row keeps null in the new column.
            if (value != DateTime.MinValue)
            {
                using (OleDbConnection con = new OleDbConnection(DatabaseTablesLoader.DatabaseSchema.ConnectionString))
                {
                    OleDbCommand command;
                    command = new OleDbCommand("UPDATE " + tableName + " SET "
                                               + columnName + " = @PrmValue",
                                                       con);
                    OleDbParameter prmValue = command.CreateParameter();

                    prmValue = command.Parameters.Add(new OleDbParameter("@PrmValue", OleDbType.Date));
                    prmValue.Value = value;
                    command.Connection.Open();
                    command.ExecuteNonQuery();
                }
            }
            // When notNull is false, the column stays nullable.
            if (notNull)
            {
                AlterColumnNotNull(tableName, columnName, OleDbType.Date);
            }
        }
    }
}
