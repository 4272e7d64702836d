using System;

namespace SyvaRex.Client.Common.Presentation.Actions
{
    /// <summary>
    /// A desktop action: a menu or navigation entry whose class name is registered on the
    /// server as a system object of type IAction.
    /// </summary>
    public interface IAction
    {
        void Execute(object sender, EventArgs e);
    }
}
