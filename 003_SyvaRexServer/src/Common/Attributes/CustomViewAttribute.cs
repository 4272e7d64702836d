/*
 * Attribute for any kind of member that hands an array of view types to ASimpleCustomAttribute.
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public class CustomViewAttribute : ASimpleCustomAttribute
    {
        public CustomViewAttribute(Type[] viewType)
            : base(viewType)
        {
        }
    }
}
