using System;

namespace SyvaRex.Client.Common.Presentation.Actions
{
    /// <summary>
    /// A web action: a page link whose class name is registered on the server as a system object
    /// of type IWebAction.
    /// </summary>
    public interface IWebAction
    {
        string NavigateUrl { get; set; }

        void ProcessRequest(object sender, EventArgs e);
    }
}
