// A small replacement for System.Data.SqlServerCe (SQL Server Compact), written for this project;
// it is not the vendor's code. It hands the work on to MySqlConnector: each parameter becomes a
// MySqlParameter of the matching MySqlDbType.
using System;
using MySqlConnector;

namespace System.Data.SqlServerCe
{
  /// <summary>
  /// A named parameter of a <see cref="SqlCeCommand"/>.
  /// </summary>
  public sealed class SqlCeParameter
  {
    private string _ParameterName;
    private SqlDbType? _SqlDbType;
    private int _Size;

    internal SqlCeParameter()
    {
    } //EO SqlCeParameter

    public SqlCeParameter(string parameterName, SqlDbType dbType)
    {
      _ParameterName = parameterName;
      _SqlDbType = dbType;
    } //EO SqlCeParameter

    public SqlCeParameter(string parameterName, SqlDbType dbType, int size)
      : this(parameterName, dbType)
    {
      _Size = size;
    } //EO SqlCeParameter

    public object Value { get; set; }

    internal MySqlParameter ToMySqlParameter()
    {
      MySqlParameter parameter = new MySqlParameter();
      parameter.ParameterName = _ParameterName;
      if (_SqlDbType.HasValue)
      {
        parameter.MySqlDbType = ToMySqlDbType(_SqlDbType.Value);
      }
      if (_Size > 0)
      {
        parameter.Size = _Size;
      }
      parameter.Value = Value ?? DBNull.Value;
      return parameter;
    } //EO ToMySqlParameter

    private static MySqlDbType ToMySqlDbType(SqlDbType type)
    {
      switch (type)
      {
        case SqlDbType.Bit:
          return MySqlDbType.Bit;
        case SqlDbType.DateTime:
          return MySqlDbType.DateTime;
        case SqlDbType.Int:
          return MySqlDbType.Int32;
        case SqlDbType.NVarChar:
          return MySqlDbType.VarChar;
        default:
          throw new NotSupportedException("SqlDbType " + type + " has no MySqlDbType here.");
      }
    } //EO ToMySqlDbType

  } //EOC SqlCeParameter
} //EO namespace System.Data.SqlServerCe
