using System;
using System.Runtime.Remoting.Messaging;
using log4net;

namespace SyvaRex.Server.WCFServices.AsyncOperation
{
	/// <summary>
	/// Async result that can be tracked by id and reports queued, started, cancelled and completed
	/// states through events.
	/// </summary>
	public class PendingAsyncResult<TInput, TOutput> : VoidAsyncResult<TInput>
	{
		#region Private Variables

		private EventHandler _CanceledHandler;
		private EventHandler _QueuedHandler;
		private EventHandler _StartedHandler;
		protected AsyncStatus _AsyncStatus;
		private String _Id = String.Empty;
		/// <summary>
		/// Guards status changes; handlers are raised outside the lock so a slow subscriber cannot
		/// block other transitions.
		/// </summary>
		protected Object _SyncRoot = new Object();

		#endregion

		#region Constructors

		public PendingAsyncResult(AsyncCallback callback, Object state)
			: this(default(TInput), String.Empty, callback, state)
		{
		}

		public PendingAsyncResult(String id, AsyncCallback callback, Object state)
			: this(default(TInput), id, callback, state)
		{
		}

		public PendingAsyncResult(TInput input, String id, AsyncCallback callback, Object state)
			: base(callback, state)
		{
			Input = input;
			// A missing id is replaced with a new GUID, so every instance has a non-empty id.
			Id = String.IsNullOrEmpty(id) ? Guid.NewGuid().ToString() : id;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the Status of the AsyncResult.
		/// </summary>
		public AsyncStatus AsyncStatus
		{
			get { return _AsyncStatus; }
		}

		/// <summary>
		/// Gets or sets the user specified Id for this call.
		/// </summary>
		/// <value>The user specified call Id.</value>
		public string Id
		{
			get { return _Id; }
			set { _Id = value; }
		}

		/// <summary>
		/// Gets or sets the input.
		/// </summary>
		/// <value>The input data.</value>
		public TInput Input { get; set; }

		/// <summary>
		/// Gets or sets the output.
		/// </summary>
		/// <value>The output data.</value>
		public TOutput Output { get; set; }

		#endregion

		#region Events

		/// <summary>
		/// Occurs when [canceled].
		/// </summary>
		public event EventHandler Canceled
		{
			add { _CanceledHandler += value; }
			remove { _CanceledHandler -= value; }
		}

		/// <summary>
		/// Occurs when [started].
		/// </summary>
		public event EventHandler Started
		{
			add { _StartedHandler += value; }
			remove { _StartedHandler -= value; }
		}

		/// <summary>
		/// Occurs when [queued].
		/// </summary>
		public event EventHandler Queued
		{
			add { _QueuedHandler += value; }
			remove { _QueuedHandler -= value; }
		}

		#endregion

		#region Other Methods

		/// <summary>
		/// Raises the <see cref="E:Queued"/> event.
		/// </summary>
		public virtual void OnQueued()
		{
			lock (_SyncRoot)
			{
				// Once an operation is completed or cancelled it is never moved back to queued.
				if (_AsyncStatus != AsyncStatus.Completed
					&& _AsyncStatus != AsyncStatus.Canceled)
				{
					_AsyncStatus = AsyncStatus.Queued;
				}
			}

			// Copying the delegate first avoids a race with concurrent unsubscription. The event
			// is raised even if the status was not changed.
			var handler = _QueuedHandler;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raises the <see cref="E:Started"/> event.
		/// </summary>
		public virtual void OnStarted()
		{
			lock (_SyncRoot)
			{
				// Same guard as OnQueued: a finished or cancelled call keeps its state.
				if (_AsyncStatus != AsyncStatus.Completed
					&& _AsyncStatus != AsyncStatus.Canceled)
				{
					_AsyncStatus = AsyncStatus.Started;
				}
			}

			var handler = _StartedHandler;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raises the <see cref="E:Canceled"/> event.
		/// </summary>
		public virtual void OnCanceled()
		{
			lock (_SyncRoot)
			{
				// A completed call cannot become cancelled, but cancelling twice is allowed.
				if (_AsyncStatus != AsyncStatus.Completed)
				{
					_AsyncStatus = AsyncStatus.Canceled;
				}
			}

			var handler = _CanceledHandler;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Sets the async-call as completed
		/// </summary>
		public override void SetAsCompleted()
		{
			lock (_SyncRoot)
			{
				// Completion overrides every other state, including Canceled.
				_AsyncStatus = AsyncStatus.Completed;
			}
			base.SetAsCompleted();
		}

		/// <summary>
		/// Releases unmanaged resources and performs other cleanup operations before the <see cref="PendingAsyncResult&lt;TInput,TOutput&gt;"/> is reclaimed by garbage collection. 
		/// </summary>
		protected override void Dispose(Boolean disposing)
		{
			// Handlers are dropped only on explicit disposal so subscribers are no longer held.
			if (disposing)
			{
				_StartedHandler = null;
				_QueuedHandler = null;
				_CanceledHandler = null;
			}
			base.Dispose(disposing);
		}

		#endregion

		#region logging

		/// <summary>
		/// Class logger.
		/// </summary>
		private static readonly ILog _Log = LogManager.GetLogger(typeof(AsyncResult));

		#endregion
	}
}
