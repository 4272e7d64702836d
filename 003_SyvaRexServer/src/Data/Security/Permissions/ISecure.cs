/*
 * A lock processor and service processor that adds a permission check step.
 */
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security.Permissions;

namespace SyvaRex.Server.Data.Security.Permissions
{
    public interface ISecure: ISecureLockProcessor, IServiceProcessor
    {
        void CheckPermission();
    }
}
