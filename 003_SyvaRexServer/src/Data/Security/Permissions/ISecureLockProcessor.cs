namespace SyvaRex.Server.Data.Security.Permissions
{
    /// <summary>
    /// Marker of the service processors that take part in the permission and lock steps run by
    /// the secure request handlers (ISecure, ILocking, IWriteLockChecking, ILockReleasing).
    /// </summary>
    public interface ISecureLockProcessor
    {
    }
}
