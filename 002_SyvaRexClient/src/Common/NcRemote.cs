namespace SyvaRex.Client.Common
{
    /// <summary>
    /// The name the entity presenters use for the server access. It hands out the same IRemote
    /// as Remote, so both share one transport and the session of the login.
    /// </summary>
    public static class NcRemote
    {
        public static IRemote GetInstance()
        {
            return Remote.GetInstance();
        }
    }
}
