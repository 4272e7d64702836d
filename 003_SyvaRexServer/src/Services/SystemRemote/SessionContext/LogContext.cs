/*
 * Stores the user name and client session id under fixed keys in log4net's mapped diagnostic
 * context, so log lines on the same thread can include them. Passing null removes that key. remove
 * clears every MDC entry, not just these two.
 */
using log4net;

namespace SyvaRex.Server.Services.SystemRemote.SessionContext
{
  /// <summary>
  /// Puts user and client session information into the log4net mapped diagnostic context.
  /// </summary>
  public class LogContext
  {
    private const string MdcUsername = "USERNAME";
    private const string MdcIdClientSession = "CLIENT_SESSION_ID";

    public static void putUserName(string username)
    {
      put(MdcUsername, username);
    }

    public static void putClientSessionId(object clientSessionId)
    {
      put(MdcIdClientSession, clientSessionId);
    }

    private static void put(string key, object value)
    {
      if (value == null)
      {
        MDC.Remove(key);
        return;
      }

      MDC.Set(key, value.ToString());
    }

    public static void remove()
    {
      MDC.Clear();
    }
  }
}
