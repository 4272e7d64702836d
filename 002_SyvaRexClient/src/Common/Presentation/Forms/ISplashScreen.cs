/*
 * Splash window contract with IsClosed, Close, Activate, and InvokeRequired paired with an
 * EventHandler-based Invoke.
 */
using System;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    public interface ISplashScreen 
    {
        bool IsClosed { get; set; }
        void Close();    
        bool InvokeRequired { get;}
        void Activate();
        void Invoke(EventHandler eventHandler);
    }
}
