/*
 * A marker attribute with no data that may be placed on any target, at most once per target.
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public class RecordReadOnlyAttribute : ASimpleCustomAttribute 
    {
        public RecordReadOnlyAttribute()
        {
            
        }
    }
}
