/*
 * Runs a delegate inside an NHibernate transaction on the session of the current call. Each of the
 * three overloads begins a transaction and invokes its handler, which may be null. The transaction
 * is committed only if the handler left it neither committed nor rolled back. On any exception the
 * overload writes it to the console, rolls back if the transaction is still open, and rethrows
 * with the original stack. The overloads differ only in the delegate type and where the output
 * goes.
 */
using System;
using log4net;
using NHibernate;
using SyvaRex.Server.WCFServices.AsyncOperation;

namespace SyvaRex.Server.WCFServices.Transaction
{
    public class TransactionService
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(TransactionService));

        public static TOutput Process<TInput, TOutput>(PendingOperationEventHandler<TInput, TOutput> eventHandlerOperation, PendingAsyncResult<TInput, TOutput> asyncResult)
        {
            // Starts as null, so an exception inside BeginTransaction skips the rollback.
            ITransaction trans = null;
            try
            {
                trans = SessionBehavior.RequestCallContext.Session.BeginTransaction();
                TOutput output = default(TOutput);
                if (eventHandlerOperation != null)
                {
                    // With no async result, the handler receives default(TInput), for example null
                    // for a reference type or 0 for int.
                    output = eventHandlerOperation(asyncResult != null ? asyncResult.Input : default(TInput));
                    if (asyncResult != null)
                    {
                        asyncResult.Output = output;
                    }
                }
                // The state check lets a handler commit or roll back itself without a second
                // Commit being attempted.
                if (trans != null && !trans.WasCommitted && !trans.WasRolledBack)
                {
                    trans.Commit();
                }
                // When the handler is null, default(TOutput) is returned after an empty
                // transaction is committed.
                return output;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                try
                {
                    // On any exception the transaction is rolled back if it is still open. The
                    // exception is then rethrown to the caller.
                    if (trans != null && !trans.WasCommitted && !trans.WasRolledBack)
                    {
                        trans.Rollback();
                    }
                }
                catch (Exception ex)
                {
                    // A rollback failure is only logged at debug level, so the exception rethrown
                    // below is the original one, not the rollback error.
                    _Log.Debug("Transcation could not have been rollback!");
                    _Log.Debug(ex);
                }
                throw;
            }
        }

        /// <summary>
        /// Same flow as the overload above, but without an async result: the handler always
        /// receives default(TInput).
        /// </summary>
        public static TOutput Process<TInput, TOutput>(PendingOperationEventHandler<TInput, TOutput> eventHandlerOperation)
        {
            ITransaction trans = null;
            try
            {
                trans = SessionBehavior.RequestCallContext.Session.BeginTransaction();
                TOutput output = default(TOutput);
                if (eventHandlerOperation != null)
                {
                    output = eventHandlerOperation(default(TInput));
                }
                // If Commit throws, the catch below still finds the transaction neither committed
                // nor rolled back and attempts the rollback.
                if (trans != null && !trans.WasCommitted && !trans.WasRolledBack)
                {
                    trans.Commit();
                }
                return output;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                try
                {
                    if (trans != null && !trans.WasCommitted && !trans.WasRolledBack)
                    {
                        trans.Rollback();
                    }
                }
                catch (Exception ex)
                {
                    _Log.Debug("Transcation could not have been rollback!");
                    _Log.Debug(ex);
                }
                throw;
            }
        }

        /// <summary>
        /// Runs an EventHandler with the given sender and arguments inside the transaction and
        /// returns nothing; TInput and TOutput are not used in the body.
        /// </summary>
        public static void Process<TInput, TOutput>(EventHandler eventHandlerOperation, object sender, EventArgs e)
        {
            ITransaction trans = null;
            try
            {
                trans = SessionBehavior.RequestCallContext.Session.BeginTransaction();
                if (eventHandlerOperation != null)
                {
                    eventHandlerOperation(sender, e);
                }
                if (trans != null && !trans.WasCommitted && !trans.WasRolledBack)
                {
                    trans.Commit();
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
                try
                {
                    if (trans != null && !trans.WasCommitted && !trans.WasRolledBack)
                    {
                        trans.Rollback();
                    }
                }
                catch (Exception ex)
                {
                    _Log.Debug("Transcation could not have been rollback!");
                    _Log.Debug(ex);
                }
                // A plain throw keeps the handler's original stack trace for the caller.
                throw;
            }
        }
    }
}
