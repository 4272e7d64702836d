/*
 * Extends the remote handler contract with a parameterless lock release call.
 */
namespace SyvaRex.Server.Data.Core.Request
{
    public interface IReleasingLockRemoteHandler: IRemoteHandler
    {
        void ReleaseLock();
    }
}
