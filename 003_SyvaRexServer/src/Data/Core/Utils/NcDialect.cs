/*
 * Two SQL Server dialects, each extending its NHibernate base dialect by registering a no-argument
 * rowcount function that renders as count(*) over and returns Int32.
 */
using System;
using NHibernate.Dialect;
using NHibernate.Dialect.Function;
using NHibernate;

namespace SyvaRex.Server.Data.Core.Utils
{
    public class NcMsSql2005Dialect: MsSql2005Dialect
    {
        public NcMsSql2005Dialect(): base()
        {
            this.RegisterFunction("rowcount", new NoArgSQLFunction("count(*) over", NHibernateUtil.Int32, true));
        }
    }

    public class NcMsSql2008Dialect: MsSql2008Dialect
    {
        public NcMsSql2008Dialect(): base()
        {
            this.RegisterFunction("rowcount", new NoArgSQLFunction("count(*) over", NHibernateUtil.Int32, true));
        }
    }
}
