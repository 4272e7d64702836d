using System;
using System.Runtime.InteropServices;
using log4net;

namespace SyvaRex.Client.Common.Presentation.Exceptions
{
    /// <summary>
    /// Exception handler class that always have the same behaviour.
    /// Methods should delegate to this method
    /// </summary>
    public class ExceptionHandler
    {
        protected static readonly ILog Log = LogManager.GetLogger(typeof(ExceptionHandler));

        /// <summary>
        /// Runs the call and turns any COMException into a false result after logging it; every
        /// other exception type still propagates to the caller.
        /// </summary>
        public static bool Eat(Func<bool> methodCall)
        {
            try
            {
                return methodCall();
            }
            catch (COMException exception)
            {
                // Logged at Info level with the message and the stack trace on separate lines.
                Log.Info(String.Format("{0}{1}Details: {2}", exception.Message, Environment.NewLine, exception.StackTrace));

                return false;
            }
        }
    }
}
