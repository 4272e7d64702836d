/*
 * Hands out negative integers from a shared static counter: the first call returns -1, the next
 * -2, and so on.
 */
namespace SyvaRex.Server.Data.Core.Entity
{
    public class UniqueIdAssigner
    {
        static int _Id = 0;
        public static int GetId()
        {
            return _Id = _Id - 1;
        }
    }
}
