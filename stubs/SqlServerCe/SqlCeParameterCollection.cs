// A small replacement for System.Data.SqlServerCe (SQL Server Compact), written for this project;
// it is not the vendor's code. It only keeps the parameters a SqlCeCommand hands on to MySqlConnector.
using System;
using System.Collections.Generic;

namespace System.Data.SqlServerCe
{
  /// <summary>
  /// The parameters of a <see cref="SqlCeCommand"/>.
  /// </summary>
  public sealed class SqlCeParameterCollection
  {
    private readonly List<SqlCeParameter> _Parameters = new List<SqlCeParameter>();

    internal SqlCeParameterCollection()
    {
    } //EO SqlCeParameterCollection

    /// <summary>
    /// Adds the parameter and returns it.
    /// </summary>
    public SqlCeParameter Add(SqlCeParameter parameter)
    {
      _Parameters.Add(parameter);
      return parameter;
    } //EO Add

    internal IEnumerable<SqlCeParameter> Items
    {
      get { return _Parameters; }
    }

  } //EOC SqlCeParameterCollection
} //EO namespace System.Data.SqlServerCe
