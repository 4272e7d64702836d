/*
 * A marker attribute with no data: a property either carries it or not, at most once.
 */
using System;

namespace SyvaRex.Server.Common.Attributes.Controls
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class OptionalVisibilityAttribute : Attribute
    {
        public OptionalVisibilityAttribute()
        {
            
        }
    }
}
