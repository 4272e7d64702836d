/*
 * Operators for joining search terms, serializable as data contract members.
 */
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Core.SearchFilter
{
    [DataContract()]
    public enum SearchOperator
    {
        [EnumMember()]
        Or,
        [EnumMember()]
        And
    }
}
