using NHibernate;
using NHibernate.Dialect;
using NHibernate.Dialect.Function;
using NHibernate.Driver;
using NHibernate.Mapping;
using NHibernate.Criterion;
using AutoMapper;

namespace SyvaRex.Server.Data.Core.Utils{
  public class NcOracleDialect : Oracle8iDialect {

    /// <summary>
    /// Because parentheses are on, rowcount() renders as count(*) over(), an analytic count that
    /// repeats the total match count on every returned row.
    /// </summary>
    public NcOracleDialect() : base(){
      // This function returns the total number of rows matched by a query
      RegisterFunction("rowcount", new NoArgSQLFunction("count(*) over", NHibernateUtil.Int32, true));
    }

  }
}
