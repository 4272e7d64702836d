/*
 * Where a search string must match: at the start or anywhere.
 */
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Core.SearchFilter
{
    public enum SearchStringLocation
    {
        [EnumMember()]
        AtStart,
        [EnumMember()]
        AnyWhere
    }
}
