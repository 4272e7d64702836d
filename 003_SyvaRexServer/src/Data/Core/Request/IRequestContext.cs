/*
 * Holds the NHibernate state for one request: the current stateful session, a separate stateless
 * session, the current transaction, the session factory, dialect and configuration, and the client
 * session context. Stateful and stateless sessions each have their own begin, commit, rollback and
 * close calls. The three dialect checks report which database the configuration targets.
 */
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using SyvaRex.Server.Data.Core.ClientSession;
namespace SyvaRex.Server.Data.Core.Request
{
    public interface IRequestContext
    {
        void CloseSession();

        void CloseStatelessSession();

        void RollbackTransaction();

        void RollbackTransactionOnStatelessSession();

        void BeginTransaction();

        void BeginTransactionOnStatelessSession();

        void CommitTransaction();

        void CommitTransactionOnStatelessSession();

        bool IsSqlServer();

        bool IsMsAccessDesktop();

        bool IsSyvaRexCustomDialect();

        void ClearConfiguration();

        void CreateNewDatabaseSchema();

        ClientSessionContext ClientSessionContext { get; set; }

        ISession CurrentSession { get; set; }

        ISessionFactory SessionFactory { get; }

        Dialect Dialect { get; }

        IStatelessSession CurrentStatelessSession { get; set; }

        ITransaction CurrentTransaction { get; set; }

        void FlushSession();

        Configuration NHibernateConfiguration { get; }
    }
}
