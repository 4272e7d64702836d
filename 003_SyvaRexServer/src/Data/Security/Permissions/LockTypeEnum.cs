namespace SyvaRex.Server.Data.Security.Permissions
{
    /// <summary>
    /// Lock types of a system object, stored as int in SystemObjectsEntity.LockType; NoLock is 0,
    /// the default of a new system object.
    /// </summary>
    public enum LockTypeEnum
    {
        NoLock,
        Shared,
        Exclusive
    }
}
