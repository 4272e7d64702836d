/*
 * Runs a subclass's Work repeatedly on one dedicated thread, pausing a fixed interval between
 * runs. start launches the thread, and stop sets a flag and pulses this instance's monitor to end
 * the pause early. The flag is checked only after a pause, so a run of Work is never cut short.
 */
using System;
using System.Threading;

namespace SyvaRex.Server.Common.Core.Threads
{
    public abstract class ThreadWorker
    {
        #region Private Fields

        private bool _ShouldStop;
        /// <summary>
        /// Milliseconds passed to Monitor.Wait between Work calls.
        /// </summary>
        private readonly int _WaitInterval;
        private Thread _Thread;

        #endregion

        #region Protected Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadWorker"/> class.
        /// </summary>
        /// <param name="waitInterval">The wait interval.</param>
        protected ThreadWorker(int waitInterval)
        {
            _WaitInterval = waitInterval;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Works this instance.
        /// </summary>
        public abstract void Work();

        /// <summary>
        /// Threads the proc.
        /// </summary>
        public void ThreadProc()
        {
            while (true)
            {
                Work();
                lock (this)
                {
                    // Wait releases the lock so stop can enter and pulse; if stop ran while Work
                    // was busy, the pulse finds no waiter and this waits the full interval before
                    // seeing the flag.
                    Monitor.Wait(this, _WaitInterval);
                    if (_ShouldStop)
                        break;
                }
            }
            lock (this)
            {
                // Cleared here rather than in stop, so start keeps throwing until this thread has
                // actually left the loop.
                _Thread = null;
            }
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void start()
        {
            lock (this)
            {
                if (_Thread == null)
                {
                    _ShouldStop = false;
                    _Thread = new Thread(ThreadProc);
                    _Thread.Start();
                }
                else
                {
                    throw new InvalidOperationException("Worker already started");
                }
            }
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void stop()
        {
            lock (this)
            {
                if (_Thread == null)
                {
                    throw new InvalidOperationException("Worker is not started");
                }
                _ShouldStop = true;
                Monitor.PulseAll(this);
            }
        }

        #endregion
    }
}
