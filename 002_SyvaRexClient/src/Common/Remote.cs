namespace SyvaRex.Client.Common
{
    /// <summary>
    /// Entry point through which the client reaches the server. The transport behind it is the
    /// IRemote implementation that RemoteFactory creates from the appSetting "ClientRemote", so
    /// callers never name a facade or a channel themselves.
    /// </summary>
    public static class Remote
    {
        /// <summary>
        /// Returns the one IRemote of the process; it is created on the first call.
        /// </summary>
        public static IRemote GetInstance()
        {
            return RemoteFactory.Instance().CreateRemote();
        }
    }
}
