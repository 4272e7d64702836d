/*
 * Attribute for any target, one per target and inherited, that passes true to the
 * ASimpleCustomAttribute base.
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public class NonSortableAttribute:ASimpleCustomAttribute
    {
        public NonSortableAttribute():base(true)
        {

        }

    }
}
