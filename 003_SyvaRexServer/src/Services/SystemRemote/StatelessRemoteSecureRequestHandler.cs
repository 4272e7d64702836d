/*
 * Runs one service processor inside a transaction on a stateless session. The steps run in a fixed
 * order: client session setup, begin transaction, BeforeSecureProcessing, Process,
 * AfterSecureProcessing, then commit. Any exception is logged, a rollback is attempted, and the
 * exception is rethrown. The session is closed whether the call succeeds or fails, and the
 * processor itself is returned so the caller can read results from it.
 */
using SyvaRex.Server.Data;
using SyvaRex.Server.WCFServices.SessionBehavior;
using System;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.Security.Dao;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Common.Core.Exceptions;


namespace SyvaRex.Server.Services.SystemRemote
{
    public class StatelessRemoteSecureRequestHandler : RemoteSecureRequestHandler
    {
        /// <param name="idSession">The session identifier.</param>
        public StatelessRemoteSecureRequestHandler(object idSession) : base(idSession) { }

        /// <param name="serviceProcessor">The serviceProcessor.</param>
        /// <returns>The processed <c>IServiceProcessor</c></returns>
        public override IServiceProcessor ProcessRequest(IServiceProcessor serviceProcessor)
        {
            AXServerFactory factory = AXServerFactory.GetInstance();
            IRequestContext requestContext = null;
            // Without a factory instance, or when GetInstance returns null, every transaction call
            // below goes to the static RequestCallContext instead.
            if (factory != null)
            {
                requestContext = RequestContext.GetInstance();
            }

            try
            {
                // This call sits inside the try, so a setup failure also runs the rollback attempt
                // and the final close.
                LogAndSetUpClientSession();
                if (requestContext == null)
                {
                    RequestCallContext.BeginTransactionOnStatelessSession();
                }
                else
                {
                    requestContext.BeginTransactionOnStatelessSession();
                }

                this.BeforeSecureProcessing(serviceProcessor);
                serviceProcessor.Process();
                this.AfterSecureProcessing(serviceProcessor);

                if (requestContext == null)
                {
                    RequestCallContext.CommitTransactionOnStatelessSession();
                }
                else
                {
                    requestContext.CommitTransactionOnStatelessSession();
                }
            }
            catch (Exception e)
            {
                _Log.Info(e);
                try
                {
                    if (requestContext == null)
                    {
                        RequestCallContext.RollbackTransactionOnStatelessSession();
                    }
                    else
                    {
                        requestContext.RollbackTransactionOnStatelessSession();
                    }
                }
                catch (Exception rbe)
                {
                    // A failed rollback is logged and swallowed, so the throw below rethrows the
                    // original exception rather than the rollback error.
                    _Log.Info(rbe);
                }
                // A bare throw keeps the original exception's stack trace.
                throw;
            }
            finally
            {
                if (requestContext == null)
                {
                    RequestCallContext.CloseStatelessSession();
                }
                else
                {
                    requestContext.CloseStatelessSession();
                }
            }
            return serviceProcessor;
        }
    }
}
