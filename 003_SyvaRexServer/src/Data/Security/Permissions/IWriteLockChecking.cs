/*
 * Checks locks by integer operation type, and is also a service processor.
 */
using SyvaRex.Server.Data.Core.Request;

namespace SyvaRex.Server.Data.Security.Permissions
{
    public interface IWriteLockChecking: ISecureLockProcessor, IServiceProcessor
    {
        void CheckLocks(int operationType);
    }
}
