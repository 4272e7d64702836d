/*
 * Helpers for schema changes on a SQL Server Compact database at
 * NcServerApplication.NetConnectionString. Each helper builds its SQL by string concatenation and
 * runs it through ExecuteUpdate, which opens a new connection per statement. No transaction spans
 * statements, so a failure midway leaves earlier steps applied. Column adders create the column as
 * nullable, fill it if a value is given, then make it NOT NULL, so existing rows hold a value
 * before the constraint applies. Subclasses chain these calls to move the schema forward.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using SyvaRex.Server.Data;

namespace Af.Server.Upgrade
{
  public class SchemaUpgrade
  {

              
  public virtual void CreateTable (string sql)
  {
    ExecuteUpdate(sql);
  } //EO CreateTable


  /// <summary>
  /// command.Connection is the connection from the using block, so disposing it closes the
  /// connection even when the statement throws.
  /// </summary>
  protected virtual void ExecuteUpdate (string sql)
  {
    using (SqlCeConnection connection = new SqlCeConnection(NcServerApplication.NetConnectionString))
    {
      SqlCeCommand command = new SqlCeCommand(sql, connection);
      command.Connection.Open();
      command.ExecuteNonQuery();
    }
  } //EO ExecuteUpdate
              
  protected virtual void DropTable(string tableName)
  {
    ExecuteUpdate("DROP TABLE " + tableName);
  } //EO DropTable
              
  protected virtual void DropConstraint(string tableName, string constraintName)
  {
    ExecuteUpdate("ALTER TABLE " + tableName + " DROP constraint "
      + constraintName);
  } //EO DropConstraint

	
  protected virtual void AddBooleanColumn(string tableName, string columnName, bool value)
  {
    string sql = "ALTER TABLE " + tableName + " ADD " + columnName
      + " bit null";
    ExecuteUpdate(sql);
		
    // Populate the column
    using (SqlCeConnection connection = new SqlCeConnection(NcServerApplication.NetConnectionString))
    {
      sql = "UPDATE " + tableName + " SET " + columnName + " = @PrmValue";
      SqlCeCommand command = new SqlCeCommand(sql, connection);
      SqlCeParameter parameter = command.CreateParameter();
      // Every existing row gets the same value; the bit parameter has size 1.
      parameter = command.Parameters.Add(new SqlCeParameter ("@PrmValue", SqlDbType.Bit, 1));
      parameter.Value = value;
      command.Connection.Open();
      command.ExecuteNonQuery();
    }

    // Alter NOT NULL constraint
    AlterColumnNotNull(tableName, columnName, SqlDbType.Bit);
  } //EO AddBooleanColumn

  /// <summary>
  /// The SqlDbType name is written into the SQL: Tasks, Done and Bit give ALTER TABLE Tasks ALTER
  /// COLUMN Done Bit NOT NULL.
  /// </summary>
  protected virtual void AlterColumnNotNull(string tableName, string columnName, SqlDbType type)
  {
    ExecuteUpdate("ALTER TABLE " + tableName + " ALTER COLUMN " + columnName
      + " " + type + " NOT NULL");
  } //EO AlterColumnNotNull
	
  protected virtual void AddIntColumn(string tableName, string columnName, SqlDbType type)
  {
    string sql = "ALTER TABLE " + tableName + " ADD " + columnName + " int null";
    ExecuteUpdate(sql);
  } //EO AddIntColumn

  /// <summary>
  /// A length of 100 gives nvarchar(100) null; the column stays nullable and unfilled.
  /// </summary>
  protected virtual void AddStringColumn(string tableName, string columnName, int lenght)
  {
    string sql = "ALTER TABLE " + tableName + " ADD " + columnName + " nvarchar(" + lenght + ") null";
    ExecuteUpdate(sql);
  } //EO AddStringColumn
	

  public virtual void CreatePrimaryKeyConstraint(string tableName, string constraintName)
  {
    // The key column is Id plus the table name without its last character, so Tasks gives IdTask.
    // An empty name throws from Substring.
    string keyColumnName = "Id" + tableName.Substring(0, tableName.Length - 1);
    CreatePrimaryKeyConstraint(tableName, constraintName, keyColumnName);
  } //EO CreatePrimaryKeyConstraint


  /// <summary>
  /// fields is inserted verbatim, so a composite key is passed as a comma-separated list.
  /// </summary>
  public virtual void CreatePrimaryKeyConstraint(string tableName, string constraintName, string fields)
  {
    ExecuteUpdate("ALTER TABLE " + tableName + " ADD CONSTRAINT "
      + constraintName + " PRIMARY KEY (" + fields + ")");
  } //EO CreatePrimaryKeyConstraint

  public virtual void CreateUniqueConstraint(string tableName, string constraintName, string fields)
  {
    ExecuteUpdate("ALTER TABLE " + tableName + " ADD CONSTRAINT "
      + constraintName + " UNIQUE (" + fields + ")");
  } //EO CreateUniqueConstraint
	
  /// <summary>
  /// Uses the same column name in the referenced table.
  /// </summary>
  protected virtual void CreateForeignKeyConstraint(
    string tableName, string constraintName, string foreignKeyColumnName,
    string referencedTableName)
  {
    CreateForeignKeyConstraint(tableName, constraintName, foreignKeyColumnName,
      referencedTableName, foreignKeyColumnName);
  } //EO CreateForeignKeyConstraint


  protected virtual void CreateForeignKeyConstraint(
    string tableName, string constraintName, string foreignKeyColumnName,
    string referencedTableName, string referencedKeyColumnName)
  {
    // Both update and delete use no action, so nothing cascades.
    ExecuteUpdate("ALTER TABLE " + tableName + " ADD CONSTRAINT "
      + constraintName + " FOREIGN KEY (" + foreignKeyColumnName
      + ") REFERENCES " + referencedTableName + "(" + referencedKeyColumnName
      + ") on update no action on delete no action");
  } //EO CreateForeignKeyConstraint
	
  /// <summary>
  /// DateTime.MinValue means no initial value: with notNull it throws before anything changes, and
  /// without notNull the column is added and left null. Any other value fills every row before the
  /// optional NOT NULL step.
  /// </summary>
  protected virtual void AddDateTimeColumn(string tableName,
    string columnName, DateTime value, bool notNull)
  {
    if (value == DateTime.MinValue)
    {
      if (notNull)
        throw new InvalidOperationException("Adding column with NOT NULL requires an initial value!");
    }
    string sql = "ALTER TABLE " + tableName + " ADD " + columnName
      + " datetime null";
    ExecuteUpdate(sql);

    if (value != DateTime.MinValue)
    {
      // Populate the column
      sql = "UPDATE " + tableName + " SET " + columnName + " = @PrmValue";
      using (SqlCeConnection connection = new SqlCeConnection(NcServerApplication.NetConnectionString))
      {
        SqlCeCommand command = new SqlCeCommand(sql, connection);
        SqlCeParameter parameter = command.CreateParameter();
        parameter = command.Parameters.Add(new SqlCeParameter("@PrmValue", SqlDbType.DateTime));
        parameter.Value = value;
        command.Connection.Open();
        command.ExecuteNonQuery();
      }
    }

    if(notNull)
    {
      // Alter NOT NULL constraint
      AlterColumnNotNull(tableName, columnName, SqlDbType.DateTime);
    }
  } //EO AddDateTimeColumn

 }//EOC SchemaUpgrade

}//EO namespace Af.Server.Upgrade
