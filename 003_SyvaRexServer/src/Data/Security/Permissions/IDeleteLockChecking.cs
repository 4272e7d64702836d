/*
 * Checks locks for an operation given as an integer type.
 */
namespace SyvaRex.Server.Data.Security.Permissions
{
    public interface IDeleteLockChecking
    {
        void CheckLocks(int operationType);
    }
}
