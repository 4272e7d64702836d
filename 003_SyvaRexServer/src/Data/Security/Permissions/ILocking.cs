/*
 * A lock processor and service processor that locks an object.
 */
using SyvaRex.Server.Data.Core.Request;

namespace SyvaRex.Server.Data.Security.Permissions
{
    public interface ILocking: ISecureLockProcessor, IServiceProcessor
    {
        void LockObject();
    }
}
