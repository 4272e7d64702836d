/*
 * Minimal main window contract: show, activate, and Invoke, which calls a delegate with arguments.
 */
using System;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    public interface ISimpleMainForm
    {
        void Show();
        void Activate();
        object Invoke(Delegate method, params object[] args);
        void Activate(bool restoreIfMinimized);
    }
}
