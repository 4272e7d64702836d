using System;
using System.Runtime.Remoting.Messaging;
using log4net;

namespace SyvaRex.Server.WCFServices.AsyncOperation
{
	/// <summary>
	/// Async result that carries a typed output value set when the call completes.
	/// </summary>
	public class FunctionAsyncResult<TInput, TOutput> : VoidAsyncResult<TInput>
	{
		#region Private Variables

		private TOutput _Output;

		#endregion

		#region Constructor(s)

		public FunctionAsyncResult(TInput data, AsyncCallback callback, Object state) : base(data, callback, state) {}

		public FunctionAsyncResult(AsyncCallback callback, Object state) : base(callback, state) {}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the output data.
		/// </summary>
		/// <value>The output data.</value>
		public TOutput Output
		{
			get { return _Output; }
			set { _Output = value; }
		}

		/// <summary>
		/// Sets the state of the async-call as completed
		/// </summary>
		public virtual void SetAsCompleted(TOutput result)
		{
			// The output must be stored before completion is signalled, so that waiters released
			// by the base call see it.
			_Output = result;
			base.SetAsCompleted();
		}

		#endregion

		#region EndInvoke
		/// <summary>
		/// End Invoke a Asynch Call
		/// </summary>
		/// <returns>the output of the delegate</returns>
		public TOutput EndInvoke()
		{
			// Blocks until completion, then returns the stored output.
			WaitAndDispose();
			return _Output;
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
