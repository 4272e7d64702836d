/*
 * An IAsyncResult for work that returns nothing, optionally carrying input data. A worker calls
 * SetAsCompleted, which sets a manual-reset event and then invokes the callback. Callers poll
 * IsCompleted, wait on AsyncWaitHandle, or call WaitAndDispose. EndInvoke and Dispose close the
 * event and clear the state, after which AsyncWaitHandle returns null and IsCompleted cannot be
 * read, so completion must be observed before disposal.
 */
using System;
using System.Globalization;
using System.Threading;
using System.ComponentModel;

namespace SyvaRex.Server.WCFServices.AsyncOperation
{
    public class VoidAsyncResult<TInput> : IAsyncResult, IDisposable
    {
	    #region Constructors

		/// <summary>
		/// Chains to the two-argument constructor first, so the event exists before the data is
		/// stored; the two-argument form leaves InputData at default(TInput).
		/// </summary>
		public VoidAsyncResult(TInput data, AsyncCallback callback, Object state)
			: this(callback, state)
		{
			_InputData = data;
		}
		
		public VoidAsyncResult(AsyncCallback callback, Object state)
		{
			_AsyncCallback = callback;
			_State = state;
			_WaitHandleEvent = new ManualResetEvent(false);
		}

		#endregion

		#region Properties

		public TInput InputData
		{
			get
			{
				return _InputData;
			}
		}

		#region Private Fields

		private TInput _InputData;
		private AsyncCallback _AsyncCallback;
		private object _State;
		private ManualResetEvent _WaitHandleEvent;
		private event EventHandler _DisposedHandler;
		private bool _IsDisposed = false;

		#endregion

		public virtual void SetAsCompleted()
		{
			// Setting the event before invoking the callback lets the callback call EndInvoke or
			// wait without blocking; the callback runs on the thread that calls SetAsCompleted.
			AsyncCallback callback = _AsyncCallback;

			// Signal the event handle if necessary
			if (_WaitHandleEvent != null)
			{
				_WaitHandleEvent.Set();
			}

			// Invoke the callback if one is specified
			if (callback != null)
			{
				callback(this);
			}
		}

		#region IAsyncResult Members

		public object AsyncState
		{
			get
			{
				return _State;
			}
		}

		public WaitHandle AsyncWaitHandle
		{
			get
			{                
				return _WaitHandleEvent;
			}
		}

		public bool CompletedSynchronously
		{
			get
			{
				return false;
			}
		}

		public bool IsCompleted
		{
			get
			{
				// A zero timeout polls the event without blocking; the event is not reset anywhere
				// in this class, so once true the value stays true until disposal.
				return _WaitHandleEvent.WaitOne(0, false);
			}
		}

		[Browsable(false)]
		public bool IsDisposed
		{
			get
			{
				return _IsDisposed;
			}
		}

		public event EventHandler Disposed
		{
			add
			{
				_DisposedHandler += value;
			}
			remove
			{
				_DisposedHandler -= value;
			}
		}

		#endregion

		#endregion

		#region Methods

		public virtual void EndInvoke()
		{
			Dispose();
		}

		public void WaitAndDispose()
		{
			if (!IsCompleted)
			{
				AsyncWaitHandle.WaitOne();
			}

			Dispose();
		}

		#region IDisposable Members

		public void Dispose()
		{
			// The flag makes repeat calls do nothing, so a second Dispose neither closes the event
			// again nor raises Disposed again.
			if (!_IsDisposed)
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		#endregion

		protected virtual void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					// Free managed resources (and unregister from other objects)
					_WaitHandleEvent.Close();
					_WaitHandleEvent = null;
					_State = null;
					_AsyncCallback = null;

					// Raise Disposed event
					EventHandler disposedHandler = _DisposedHandler;
					if (disposedHandler != null)
					{
						disposedHandler(this, EventArgs.Empty);
						disposedHandler = null;
					}
				}
			}
			// Mark as disposed
			finally
			{
				// Set in finally, so even if Close or a Disposed handler throws, the object still
				// counts as disposed.
				_IsDisposed = true;
			}
		}

		/// <summary>
		/// Helper method to throw an ObjectDisposedException
		/// if the component has been disposed. This should
		/// be called from all public and protected properties
		/// and methods (EXCEPT the Dispose method itself).
		/// </summary>
		protected void CheckDisposed()
		{
			if (_IsDisposed)
			{
				string typeName = GetType().FullName;
				throw new ObjectDisposedException(typeName, string.Format(
					CultureInfo.InvariantCulture,
					"Cannot access a disposed {0}.",
					typeName));
			}
		}

		#endregion
	}
	

    
}
