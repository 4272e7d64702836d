/*
 * Applies schema changes to the database named by the connection string in
 * DatabaseTablesLoader.DatabaseSchema. Each statement is built by concatenating the given table,
 * column and constraint names into SQL text. ExecuteUpdate opens a fresh connection for each
 * statement and disposes it afterwards. A column that must hold values on existing rows is added
 * in three steps: add it as nullable, fill every row through a parameterised UPDATE, then alter it
 * to NOT NULL.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SyvaRex.Client.SchemaUpgrades.Upgrade
{
    public class SchemaUpgrade
    {

        public virtual void CreateTable(string sql)
        {
            ExecuteUpdate(sql);
        }

        protected virtual void ExecuteUpdate(string sql)
        {
            // Disposing the connection at the end of the using block closes it, even when
            // ExecuteNonQuery throws.
            using (SqlConnection con = new SqlConnection(DatabaseTablesLoader.DatabaseSchema.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(sql, con);
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
        }

        protected virtual void DropTable(string tableName)
        {
            ExecuteUpdate("DROP TABLE " + tableName);
        }

        protected virtual void AddBooleanColumn(string tableName, string columnName, bool value)
        {
            // The column starts out nullable because existing rows have no value yet; adding it as
            // NOT NULL here would fail on a non-empty table.
            ExecuteUpdate("ALTER TABLE " + tableName + " ADD " + columnName + " bit null");

            // Update value

            using (SqlConnection con = new SqlConnection(DatabaseTablesLoader.DatabaseSchema.ConnectionString))
            {
                // The same value is written to every existing row, because the UPDATE has no WHERE
                // clause.
                SqlCommand cmd = new SqlCommand("UPDATE " + tableName + " SET " + columnName + " = @PrmValue", con);
                SqlParameter prmValue = cmd.CreateParameter();
                prmValue = cmd.Parameters.Add(new SqlParameter("@PrmValue", SqlDbType.Bit, 1));
                prmValue.Value = value;

                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }

            // Convert to not null
            AlterColumnNotNull(tableName, columnName, SqlDbType.Bit);
        }

        protected virtual void AlterColumnNotNull(string tableName, string columnName, SqlDbType type)
        {
            // The SqlDbType name is written into the SQL as it is, for example Bit or DateTime,
            // which SQL Server reads as its bit and datetime types.
            ExecuteUpdate("ALTER TABLE " + tableName + " ALTER COLUMN " + columnName + " " + type + " NOT NULL");
        }

        public virtual void CreatePrimaryKeyConstraint(string tableName, string constraintName)
        {
            // The default key column is "Id" plus the table name without its last character; for
            // example, "Users" gives "IdUser". An empty table name makes Substring throw.
            string defaultPrimaryKeyField = "Id" + tableName.Substring(0, tableName.Length - 1);
            CreatePrimaryKeyConstraint(tableName, constraintName, defaultPrimaryKeyField);
        }

        public virtual void CreatePrimaryKeyConstraint(string tableName, string constraintName, string fields)
        {
            ExecuteUpdate("ALTER TABLE " + tableName + " ADD CONSTRAINT " + constraintName + " PRIMARY KEY (" + fields + ")");
        }

        protected virtual void CreateForeignKeyConstraint(string tableName, string constraintName, string foreignKeyColumnName, string referencedTableName)
        {
            // The referenced column defaults to the same name as the foreign key column.
            CreateForeignKeyConstraint(tableName, constraintName, foreignKeyColumnName, referencedTableName, foreignKeyColumnName);
        }

        protected virtual void CreateForeignKeyConstraint(string tableName, string constraintName, string foreignKeyColumnName, string referencedTableName, string referencedKeyColumnName)
        {
            // No action on update or delete means the server rejects changes to a referenced key
            // while rows still refer to it.
            ExecuteUpdate("ALTER TABLE " + tableName + " ADD CONSTRAINT " + constraintName 
                + " FOREIGN KEY (" + foreignKeyColumnName + ") "
                + " REFERENCES " + referencedTableName + "(" + referencedKeyColumnName + ")"
                + " on update no action "
                + " on delete no action"
                );
        }

        protected virtual void AddDateTimeColumn(string tableName, string columnName, DateTime value, bool notNull)
        {

            // DateTime.MinValue stands for "no initial value". Combined with notNull, it is
            // rejected before any statement runs, so the table is left unchanged.
            if (value == DateTime.MinValue)
            {
                if (notNull)
                {
                    throw new InvalidOperationException("Adding column with NOT NULL requires an initial value!");
                }
            }

            ExecuteUpdate("ALTER TABLE " + tableName + " ADD " + columnName + " datetime null");

            // Without an initial value, the new column stays null on all existing rows.
            if (value != DateTime.MinValue)
            {
                // Update existing rows with value
                using (SqlConnection con = new SqlConnection(DatabaseTablesLoader.DatabaseSchema.ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand("UPDATE " + tableName + " SET " + columnName + " = @PrmValue", con);
                    SqlParameter prmValue = cmd.CreateParameter();
                    prmValue = cmd.Parameters.Add(new SqlParameter("@PrmValue", SqlDbType.DateTime));
                    prmValue.Value = value;
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                }                
            }

            // This runs only after the fill, so existing rows already hold the value when the
            // constraint is applied.
            if (notNull)
            {
                AlterColumnNotNull(tableName, columnName, SqlDbType.DateTime);
            }

        }

    }
}
