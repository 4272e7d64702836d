/*
 * Returns the WebRequestContext stored in the current HttpContext.Items under
 * "HibernateSessionStorage", or null if none is stored. Outside an HTTP request
 * HttpContext.Current is null. Creating a context from a username and password is not supported.
 */
using System;
using System.Web;
using SyvaRex.Server.Data.Core.Request;

namespace SyvaRex.Server.Services.Web
{
    public class WebRequestContextFactory : IRequestContextFactory
    {
        #region IRequestContextFactory Members

        public IRequestContext CreateRequestContext()
        {
          var webRequestContext=  (WebRequestContext)HttpContext.Current.Items ["HibernateSessionStorage"];
          return webRequestContext;
        }

        public IRequestContext CreateRequestContext(string username, string password)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
