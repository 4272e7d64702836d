/*
 * Shows a splash form on its own thread with its own message loop, so the calling thread keeps
 * working while the splash stays responsive. Start, Start(string) and StartOnStartUp all go
 * through StartThread, which starts a thread running StartSplash. StartSplash builds either a
 * default SplashScreen with a waiting text or, once after StartOnStartUp, an instance of a given
 * type, and then blocks in Application.Run. Stop waits until the form exists, marshals Close onto
 * the splash thread, and then StopSplash joins or aborts that thread. All state is static and
 * shared, so only one splash runs at a time.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;
using SyvaRex.Server.Extensions;
using System.Reflection;
namespace SyvaRex.Client.Common.Presentation.Forms
{
    public class NcSplashScreen
    {
        public NcSplashScreen()
        {
            _SplashScreen.IsClosed = false;
        }
        /// <summary>
        /// Read by StartSplash on the new thread and cleared by Close, so a later Start without
        /// text falls back to the fixed message.
        /// </summary>
        static string _WaitingText;
        /// <summary>
        /// Set when a splash thread is started and cleared only by StopSplash; while it is set,
        /// further Start calls are ignored.
        /// </summary>
        static bool _IsSplashingInProgress;
        static ISplashScreen _SplashScreen;
        static Thread _SplashThread;
        /// <summary>
        /// Set together with _SplashScreenType by StartOnStartUp; StartSplash resets both on first
        /// use, so the typed splash is shown once per call.
        /// </summary>
        static bool _IsOnStartUp;
        static Type _SplashScreenType;
        static void StartSplash()
        {
            if (_SplashScreen == null && !_IsOnStartUp)
            {
                _SplashScreen = new SplashScreen(
                    _WaitingText.IsNullOrEmpty() ? "Processing data. Please, wait..." : _WaitingText);
                _SplashScreen.Activate();
                // Blocks this thread in a message loop until the form closes, which is what lets
                // the Join in StopSplash return.
                Application.Run((Form)_SplashScreen);
            }
            else if (_IsOnStartUp && _SplashScreenType != null)
            {
                _IsOnStartUp = false;
                // The type needs a public parameterless constructor, since GetConstructor returns
                // null otherwise.
                ConstructorInfo constructor = _SplashScreenType.GetConstructor(Type.EmptyTypes);
                _SplashScreen = constructor.Invoke(null) as ISplashScreen;
                _SplashScreen.Activate();
                _SplashScreenType = null;
                Application.Run((Form)_SplashScreen);
            }
        }

       public static bool _IsClosed = true;
        public static void Stop()
        {
            if (_IsSplashingInProgress)
            {
                // The splash thread assigns the form only after it has started, so a Stop called
                // right after Start spins here until the form exists.
                while (_SplashScreen == null)
                    Thread.Sleep(0);

                if (_SplashScreen != null)
                {

                    _SplashScreen.IsClosed = false;
                    try
                    {
                        // Invoke runs Close on the splash thread and waits for it; closing the
                        // form there ends that thread's Application.Run.
                        if (_SplashScreen.InvokeRequired)
                        {
                            _SplashScreen.Invoke(new EventHandler(Close));
                            _SplashScreen.IsClosed = true;
                            _SplashScreen = null;
                        }
                    }
                    catch (Exception)
                    {
                        // On failure the reference is kept and the form counts as not closed; the
                        // finally block still stops the thread.
                        _SplashScreen.IsClosed = false;
                    }
                    finally
                    {
                        // The thread is always ended and joined here, even if the close failed,
                        // so the next Start can begin a new splash.
                        StopSplash();
                    }
                }
            }
        }

        static void Close(object o, EventArgs e)
        {
            if (_SplashScreen != null)
            {
                // Clearing the text here means each Start(string) applies only to the splash it
                // opens.
                _WaitingText = null;
                _SplashScreen.Close();
            }
        }

        static void StartThread()
        {
            // A text set by Start(string) while a splash is running is not shown, and Close clears
            // it when that splash stops.
            if (_IsSplashingInProgress)
                return;
            if (_SplashScreen == null)
            {
                _SplashThread = new Thread(StartSplash);
                _IsSplashingInProgress = true;
                _SplashThread.Priority = ThreadPriority.Highest;
                _SplashThread.Start();
            }
        }

        static void StopSplash()
        {
            if (!_IsSplashingInProgress)
                return;
            // The thread ends by the Close that Stop marshalled to it; only one that does not end
            // in time is aborted (an abort while it leaves Application.Run can keep WinForms locked).
            if (!_SplashThread.Join(2000))
            {
                _SplashThread.Abort();
                _SplashThread.Join();
            }
            _SplashThread = null;
            _IsSplashingInProgress = false;
        }
        public static void Start(bool showInCenterOfMainForm)
        {
            Start();
        }

        public static void Start()
        {
            StartThread();
        }

        public static void StartOnStartUp(Type splashScreenType)
        {
            string showSplashScreen = ConfigurationManager.AppSettings.Get("ShowStartingSplashScreen");
            // A missing or empty ShowStartingSplashScreen setting means show; any other value must
            // parse as true or false, or bool.Parse throws.
            bool show = string.IsNullOrEmpty(showSplashScreen) || bool.Parse(showSplashScreen);
            if (show)
            {
                _IsOnStartUp = true;
                _SplashScreenType = splashScreenType;
                StartThread();
            }
        }

        public static void Start(string waitingText)
        {
            // Stored before the thread starts, because StartSplash reads it on the new thread.
            _WaitingText = waitingText;
            Start();
        }


        public static void StartLoading()
        {
                Start();
        }
    }
}
