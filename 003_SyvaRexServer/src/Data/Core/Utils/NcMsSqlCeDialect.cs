/*
 * Extends the SQL Server Compact dialect so that HQL month(x) renders as datepart(month, x) with
 * an Int32 result.
 */
using NHibernate;
using NHibernate.Dialect;
using NHibernate.Dialect.Function;

namespace SyvaRex.Server.Data.Core.Utils
{
    public class NcMsSqlCeDialect : MsSqlCeDialect
    {
        public NcMsSqlCeDialect()
            : base()
        {
            RegisterFunction("month", new SQLFunctionTemplate(NHibernateUtil.Int32, "datepart(month, ?1)"));
        }
    }
}
