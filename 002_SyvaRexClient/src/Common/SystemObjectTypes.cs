using SyvaRex.Server.Data.Security.Enum;

namespace SyvaRex.Client.Common
{
    /// <summary>
    /// The kinds of system objects the client registers at start-up, numbered as the server's
    /// SecurityEnums.SystemObjectTypes stores them.
    /// </summary>
    public enum SystemObjectTypes
    {
        ACTIONS = SecurityEnums.SystemObjectTypes.IAction,
        WEBACTIONS = SecurityEnums.SystemObjectTypes.IWebAction
    }
}
