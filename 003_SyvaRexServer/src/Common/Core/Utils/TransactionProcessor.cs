/*
 * Runs a piece of work inside one transaction and always closes the session afterwards. The target
 * is chosen once: the SessionContext request context when a server factory exists and returns one,
 * otherwise the static RequestCallContext. That same target receives begin, commit, rollback and
 * close. An exception from begin, from the action or from commit is logged at Info, triggers a
 * rollback and is rethrown with its stack trace intact.
 */
using System;
using System.Transactions;
using log4net;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.SystemRemote;
using SyvaRex.Server.WCFServices.SessionBehavior;
using SessionContext = SyvaRex.Server.Services.SystemRemote.SessionContext;

namespace SyvaRex.Server.Common.Core.Utils
{
    public static class TransactionProcessor
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(TransactionProcessor));

        public static void Execute(Action action)
        {
            var serverFactory = AXServerFactory.GetInstance();
            IRequestContext requestContext = null;
            if (serverFactory != null)
            {
                requestContext = SessionContext.RequestContext.GetInstance();
            }
            try
            {
                if (requestContext == null)
                {
                    RequestCallContext.BeginTransaction();
                }
                else
                {
                    requestContext.BeginTransaction();
                }
                action();

                if (requestContext == null)
                {
                    RequestCallContext.CommitTransaction();
                }
                else
                {
                    requestContext.CommitTransaction();
                }
            }
            catch (Exception ex)
            {
                _Log.Info(ex);
                // A failing rollback is only logged, so the caller still sees the original
                // exception rather than the rollback error.
                try
                {
                    if (requestContext == null)
                    {
                        RequestCallContext.RollbackTransaction();
                    }
                    else
                    {
                        requestContext.RollbackTransaction();
                    }
                }
                catch (Exception exception)
                {
                    _Log.Info(exception);
                }
                throw;
            }
            finally
            {
                // Runs after both commit and rollback, so the session is released on every path.
                if (requestContext == null)
                {
                    RequestCallContext.CloseSession();
                }
                else
                {
                    requestContext.CloseSession();
                }
            }
        }
    }
}
