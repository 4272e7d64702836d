/*
 * Static type checks: whether a property type can be shown in a plain text editor, whether a type
 * is a Nullable<T>, and whether a type can be assigned to IGenericBaseEntity.
 */
using System;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Server.Common.Core.Utils
{
    public static class TypeUtils
    {
        public static bool IsTextEditorTypeCompatiable(Type propertyType, bool useMemo)
        {
            // A string qualifies only when useMemo is false; a Guid qualifies whatever useMemo is.
            bool result
                = propertyType.Equals(typeof(string)) && !useMemo ||
                    propertyType.Equals(typeof(Guid));

            // Matching uses exact type equality, so int? or uint returns false while int returns
            // true.
            return result ||
                propertyType.Equals(typeof(Guid)) ||
                propertyType.Equals(typeof(Int64)) ||
                propertyType.Equals(typeof(Int32)) ||
                propertyType.Equals(typeof(Int16)) ||
                propertyType.Equals(typeof(Double)) ||
                propertyType.Equals(typeof(Decimal)) ||
                propertyType.Equals(typeof(decimal)) ||
                propertyType.Equals(typeof(float)) ||
                propertyType.Equals(typeof(byte));
        }

        public static bool IsNullable(Type propertyType)
        {
            // typeof(int?) gives true; typeof(int) and typeof(string) give false because they are
            // not generic.
            return propertyType.IsGenericType && propertyType.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
        }

        public static bool ImplementsIGenericBaseEntity(Type propertyType)
        {
            return typeof(IGenericBaseEntity).IsAssignableFrom(propertyType);
        }
    }
}
