/*
 * Pings the server repeatedly from a ThreadWorker and records whether the latest attempt
 * succeeded. IsServerReady exposes that result, which stays false until a ping returns true.
 */
using log4net;
using SyvaRex.Server.Common.Core.Threads;

namespace SyvaRex.Client.Common.ApplicationEngine
{
    public class PingServerThreadWorker : ThreadWorker
    {
        /// <summary>
        /// Passed to the base ThreadWorker as its check interval.
        /// </summary>
        public static readonly int _CheckInterval = 2000;

        private static readonly ILog _Log = LogManager.GetLogger(typeof(PingServerThreadWorker));

        private bool _IsServerReady;

        public PingServerThreadWorker() : base(_CheckInterval)
        {
        }

        public bool IsServerReady
        {
            get
            {
                return _IsServerReady;
            }
        }

        /// <summary>
        /// Each run overwrites the flag, so the flag reflects only the latest ping.
        /// </summary>
        public override void Work()
        {
            try
            {
                _Log.Info("Pinging server");
                // If the call throws, the flag becomes false.
                _IsServerReady = Remote.GetInstance().PingServer();
            }
            catch (System.Exception ex)
            {
                _IsServerReady = false;
                _Log.Error("Exception while pinging server ", ex);
            }
        }
    }
}
