/*
 * Property-only attribute, one per property and inherited, that passes the given field name to the
 * ASimpleCustomAttribute base.
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class CompositeIdComponentAttribute : ASimpleCustomAttribute
    {
        public CompositeIdComponentAttribute(string fieldName) : base(fieldName)
        {
        }
    }
}
