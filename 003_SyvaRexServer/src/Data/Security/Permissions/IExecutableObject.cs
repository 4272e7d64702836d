namespace SyvaRex.Server.Data.Security.Permissions
{
    /// <summary>
    /// Marker of an object that is executed (a command or action): it is registered as a system
    /// object of type SystemObjectTypes.IExecutableObject and needs the Execute permission.
    /// </summary>
    public interface IExecutableObject
    {
    }
}
