using SyvaRex.Server.Data.Security.Enum;

namespace SyvaRex.Client.Common.Presentation.Enumerations
{
    /// <summary>
    /// The kinds of client application; each is numbered as the system object type of its
    /// actions, so the number asks the server for that application's action permissions.
    /// </summary>
    public enum EnumApplication
    {
        MSApplication = SecurityEnums.SystemObjectTypes.IAction
    }
}
