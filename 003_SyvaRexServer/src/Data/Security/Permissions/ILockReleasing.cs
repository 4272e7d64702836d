/*
 * A lock processor and service processor that adds lock release.
 */
using SyvaRex.Server.Data.Core.Request;

namespace SyvaRex.Server.Data.Security.Permissions
{
    public interface ILockReleasing: ISecureLockProcessor, IServiceProcessor
    {
        void ReleaseLocks();
    }
}
