/*
 * Extension helpers for null checks on any object; IsNotEmpty is true only for a non-null array
 * with at least one element.
 */
namespace SyvaRex.Server.Extensions
{
    public static class CodeUtils
    {
        public static bool Is(this object value)
        {
            return value != null;
        }

        public static bool IsNull(this object value)
        {
            return value == null;
        }

        public static bool IsNotEmpty(this object[] value)
        {
            return value != null && value.Length > 0;
        }
    }
}
