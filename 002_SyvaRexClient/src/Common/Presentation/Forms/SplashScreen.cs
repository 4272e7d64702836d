using System;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    /// <summary>
    /// The wait splash NcSplashScreen runs on its own thread: the animated SplashForm showing
    /// the waiting text under the default caption.
    /// </summary>
    internal class SplashScreen : SplashForm, ISplashScreen
    {
        public SplashScreen(string waitingText)
            : base(waitingText, null, false, false)
        {
        }

        bool ISplashScreen.IsClosed
        {
            get { return IsClosed; }
            set { IsClosed = value; }
        }

        void ISplashScreen.Invoke(EventHandler eventHandler)
        {
            Invoke(eventHandler);
        }
    }
}
