using System;
using log4net;
using SyvaRex.Client.Common.NcDelegates;
using SyvaRex.Client.Common.Presentation.Exceptions;

namespace SyvaRex.Client.Common.Presentation.Presenters
{
    /// <summary>
    /// Base of the presenters. Execute runs a piece of work and lets its exceptions reach the
    /// view, whose event handlers show them; ExecuteSafe shows them itself, so the view's event
    /// returns normally.
    /// </summary>
    public abstract class APresenter
    {
        protected static readonly ILog _Log = LogManager.GetLogger(typeof(APresenter));

        protected void Execute(IHandleSafeExecution handler)
        {
            handler();
        }

        protected void ExecuteSafe(IHandleSafeExecution handler)
        {
            ExceptionEventHandler.Run(new Action(handler));
        }
    }
}
