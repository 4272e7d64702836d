namespace SyvaRex.Server.Data.Security.Permissions
{
    /// <summary>
    /// Operation codes passed to LockManager.CheckLock. Begin (the record is taken for editing) is
    /// one of the two codes that skip the per-user lock queries under a shared lock; End (the
    /// record is written) is also what the secure request handler passes for a write check.
    /// </summary>
    public static class OperationTypeConstants
    {
        public const int Begin = 0;
        public const int End = 1;
    }
}
