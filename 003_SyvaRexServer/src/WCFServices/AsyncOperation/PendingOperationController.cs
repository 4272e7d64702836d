/*
 * Runs a delegate on the thread pool for each queued operation and tracks the operations in a
 * registry keyed by operation id. AddPendingOperation registers the result object and queues
 * Callback. Callback opens a session transaction, runs the delegate, commits or rolls back, marks
 * the result completed and removes it from the registry. Callers poll GetPendingOperationStatus,
 * request cancellation through CancelPendingOperation and block in GetOperationResult until
 * completion. The registry and its lock are static, so every controller with the same TInput and
 * TOutput shares them, while each controller keeps its own delegate.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Transactions;
using log4net;
using NHibernate;
using SyvaRex.Server.WCFServices.SessionBehavior;

namespace SyvaRex.Server.WCFServices.AsyncOperation
{
    /// <summary>
    /// Performs an asynchronous operation invoking the specified delegate supplying it with the specified input.
    /// </summary>
    public class PendingOperationController<TInput, TOutput>
    {
		/// <summary>
		/// Run by the callbacks: it receives the queued Input, and its return value becomes the
		/// result's Output.
		/// </summary>
		private readonly PendingOperationEventHandler<TInput, TOutput> _Operation;

		#region Fields

		#region Private and protected

        /// <summary>
        /// The logger is named after the AsyncResult type, not after this class.
        /// </summary>
        private static readonly ILog _Log = LogManager.GetLogger(typeof(System.Runtime.Remoting.Messaging.AsyncResult));

        /// <summary>
        /// Static fields of a generic class exist once per closed type, so this registry is shared
        /// by all controllers with the same type arguments and by none with different ones.
        /// </summary>
        private static readonly Dictionary<string, PendingAsyncResult<TInput, TOutput>> _PendingOperations = new Dictionary<string, PendingAsyncResult<TInput, TOutput>>();

        private static readonly ReaderWriterLockSlim _SharedPendingOperationsLock = new ReaderWriterLockSlim();
		#endregion

        #region Public
		/// <summary>
		/// Each instance starts with the shared lock and must keep it, because the static registry
		/// stays guarded only while every reader and writer uses the same lock object.
		/// </summary>
		public ReaderWriterLockSlim _PendingOperationsLock = _SharedPendingOperationsLock;
		#endregion

		#endregion

		#region Constructors
		public PendingOperationController(PendingOperationEventHandler<TInput, TOutput> operation)
		{
			this._Operation = operation;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Registers the result under its Id, replacing any entry with the same Id, and signals it
		/// as queued while the write lock is held.
		/// </summary>
		public void AddPendingOperation(PendingAsyncResult<TInput, TOutput> asyncResult)
		{
			this._PendingOperationsLock.EnterWriteLock();
			
			try
			{
				if (!_PendingOperations.ContainsKey(asyncResult.Id))
				{
					_PendingOperations.Add(asyncResult.Id, asyncResult);
				}
				else
				{
					_PendingOperations[asyncResult.Id] = asyncResult;
				}

				asyncResult.OnQueued();
			}
			catch (Exception exc)
			{
                // A failure while registering is logged and swallowed, and the work item below is
                // still queued.
                _Log.Info(exc);
			}
			finally
			{
				this._PendingOperationsLock.ExitWriteLock();
			}

            // Queued only after the write lock is released, so Callback can take the read lock
            // without waiting on this thread.
            ThreadPool.QueueUserWorkItem(new WaitCallback(Callback), asyncResult);
		}

        /// <summary>
        /// Returns Unknown for ids that were never added and also for finished operations, because
        /// Callback removes each operation from the registry once it is completed.
        /// </summary>
        public AsyncStatus GetPendingOperationStatus(string operationId)
        {
            AsyncStatus status = AsyncStatus.Unknown;

            _PendingOperationsLock.EnterReadLock();
            try
            {
                if (_PendingOperations.ContainsKey(operationId))
                {
                    status = _PendingOperations[operationId].AsyncStatus;
                }
            }
            catch (KeyNotFoundException) { }
            catch (Exception exc)
            {
                _Log.Info(exc);
            }
            finally
            {
                _PendingOperationsLock.ExitReadLock();
            }

            return status;
        }

		/// <summary>
		/// Only flags the operation through OnCanceled and returns true when the id is registered.
		/// Callback removes the entry later, and an operation that is already running goes on until
		/// its delegate returns.
		/// </summary>
		public bool CancelPendingOperation(string operationId)
		{
			bool success = false;
			try
			{
				PendingAsyncResult<TInput, TOutput> pendingOperation = null;

				this._PendingOperationsLock.EnterReadLock();
				try
				{
					if (_PendingOperations.ContainsKey(operationId))
					{
						pendingOperation = _PendingOperations[operationId];
					}
				}
				catch (KeyNotFoundException) { }
				finally
				{
					this._PendingOperationsLock.ExitReadLock();
				}

			    if (pendingOperation != null)
			    {
                    // Called outside the read lock, so setting the flag does not block writers.
                    pendingOperation.OnCanceled();
			        success = true;
			    }
			}
			catch (Exception exc)
			{
                _Log.Info(exc);
			}
			
			return success;
		}

		/// <summary>
		/// Waits with no timeout until the result's wait handle is signaled, then reads Output and
		/// disposes the result. A cast failure or any other exception is logged, and
		/// default(TOutput) is returned; a delegate that threw also leaves Output unset.
		/// </summary>
		public TOutput GetOperationResult(IAsyncResult asyncResult)
		{
            TOutput output; output = default(TOutput);

			try
			{
				PendingAsyncResult<TInput, TOutput> pendingAsyncResult = (PendingAsyncResult<TInput, TOutput>)asyncResult;

				pendingAsyncResult.AsyncWaitHandle.WaitOne();

				output = pendingAsyncResult.Output;

                pendingAsyncResult.Dispose();
			}
			catch (Exception exc)
			{
                _Log.Info(exc);
			}

			return output;
		}
		#endregion

		#region Private Methods

		// The method executing asyncronously
		private void Callback(Object state)
		{
			// Work-item entry point; state is the result passed to QueueUserWorkItem in
			// AddPendingOperation.
			PendingAsyncResult<TInput, TOutput> pendingAsyncResult = state as PendingAsyncResult<TInput, TOutput>;

			ITransaction transaction = null;
			// The registry is read here under the read lock, while other threads may write to
			// it under the write lock.
			bool isPending;
			this._PendingOperationsLock.EnterReadLock();
			try
			{
				isPending = _PendingOperations.ContainsKey(pendingAsyncResult.Id);
			}
			finally
			{
				this._PendingOperationsLock.ExitReadLock();
			}
			// Work runs only when the operation was not canceled before it started and is still
			// registered. A canceled operation takes the else branch, and one that is neither
			// canceled nor registered takes no branch.
			if (pendingAsyncResult.AsyncStatus != AsyncStatus.Canceled
				&& isPending)
			{
				try
				{
					bool operationSucceeded = false;
					// The transaction comes from the session bound to the current call context, so
					// the delegate's data work runs inside it.
					transaction = RequestCallContext.Session.BeginTransaction();
					try
					{
						pendingAsyncResult.OnStarted();

						// Perform the delegated operation passing it the supplied input and get back its output.
						pendingAsyncResult.Output = _Operation(pendingAsyncResult.Input);
						operationSucceeded = true;
					}
					finally
					{
						// This finally also runs when the delegate throws. Then operationSucceeded
						// stays false and nothing is committed, and the exception reaches the
						// outer catch after the result has been completed and removed.
						if (pendingAsyncResult.AsyncStatus != AsyncStatus.Canceled)
						{
							// Look for manual roll back. If issued => leave it.
							if (operationSucceeded && transaction != null && !transaction.WasCommitted && !transaction.WasRolledBack)
							{
								transaction.Commit();
							}
                            
						    pendingAsyncResult.SetAsCompleted();
						}
						else
						{
							// A cancellation that arrived while the delegate ran discards its
							// work.
							transaction.Rollback();
							pendingAsyncResult.SetAsCompleted();
						}

						RemovePendingOperation(pendingAsyncResult.Id);
					}
				}
				catch (Exception exc)
				{
				    _Log.Error(exc);

                    // Sometimes, due to exception thrown,
                    // "Local Transaction was not completed, and was not rolled back"
                    // timeout exception is thrown.
                    // This is to prevent that.
                    // This way, session.Dispose throws the original exception,
                    // and NoTransactionException will likely not be thrown.

                    // But, sometimes, the following exception occurs:
                    // Exception: NHibernate.TransactionException: Commit failed with SQL exception ---> System.Data.SqlClient.SqlException: This SqlTransaction has completed; it is no longer usable.

				    // This is the same situation as should be done with the explicit transaction scope (look below).
					try
					{
						// Only a transaction that is still active is rolled back; errors from this
						// rollback are logged at debug level and dropped.
						if (transaction != null && !transaction.WasCommitted && !transaction.WasRolledBack)
						{
							transaction.Rollback();
						}
					}
                    catch (Exception exc2)
                    {
                        _Log.Debug(exc2);
                    }

					// The inner finally has usually completed and removed the result already. This
					// covers failures before it ran, such as BeginTransaction throwing, so the
					// result is still completed and removed.
					if (pendingAsyncResult.AsyncStatus != AsyncStatus.Completed)
					{
						pendingAsyncResult.SetAsCompleted();
						RemovePendingOperation(pendingAsyncResult.Id);
					}
				}
			}
			else if (pendingAsyncResult.AsyncStatus == AsyncStatus.Canceled)
			{
				// Canceled before the work started, so the result is completed without running the
				// delegate or opening a transaction.
				pendingAsyncResult.SetAsCompleted();
				RemovePendingOperation(pendingAsyncResult.Id);
			}
		}

        // The method executing asyncronously
		private void TransactionScopeCallback(Object state)
		{
			// Variant of Callback that uses an ambient TransactionScope instead of a session
			// transaction. On cancellation Complete is not called, so disposing the scope rolls
			// the work back, and exceptions are logged at info level and swallowed.
			PendingAsyncResult<TInput, TOutput> pendingAsyncResult = state as PendingAsyncResult<TInput, TOutput>;

            if (pendingAsyncResult.AsyncStatus != AsyncStatus.Canceled && _PendingOperations.ContainsKey(pendingAsyncResult.Id))
			{
                try
                {
                    using (TransactionScope transactionScope = new TransactionScope())
                    {
                        try
                        {
                            pendingAsyncResult.OnStarted();

                            // Perform the delegated operation passing it the supplied input and get back its output.
                            pendingAsyncResult.Output = this._Operation(pendingAsyncResult.Input);
                        }
                        finally
                        {
                            if (pendingAsyncResult.AsyncStatus != AsyncStatus.Canceled)
                            {
                                transactionScope.Complete();
                                pendingAsyncResult.SetAsCompleted();
                            }
                            else
                            {
                                
                                pendingAsyncResult.SetAsCompleted();
                            }

                            RemovePendingOperation(pendingAsyncResult.Id);
                        }
                    }
                }
                catch (Exception exc)
                {
                    _Log.Info("Rolling back and exc: " + exc);
                }

                _Log.Info("Exit the method callback...");
			}
		}

		/// <summary>
		/// Removes the id under the write lock; an id that is not registered is ignored.
		/// </summary>
		private void RemovePendingOperation(string operationId)
        {
			this._PendingOperationsLock.EnterWriteLock();
			try
			{
			    if (_PendingOperations.ContainsKey(operationId))
			    {
			        PendingAsyncResult<TInput, TOutput> asyncResult = _PendingOperations[operationId];
			        _PendingOperations.Remove(operationId);
			    }
			}
            catch (KeyNotFoundException) { }
            catch (Exception exc)
			{
                _Log.Info(exc);
			}
			finally
			{
				this._PendingOperationsLock.ExitWriteLock();
			}
		}
		#endregion
	}
}
