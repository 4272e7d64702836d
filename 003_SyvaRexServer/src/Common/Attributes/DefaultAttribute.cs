using System;

namespace SyvaRex.Server.Common.Attributes
{
    /// <summary>
    /// Names the property that stands for the entity when it is shown (display member); the
    /// property name is kept as the base value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class DefaultAttribute : ASimpleCustomAttribute
    {
        public DefaultAttribute(string propertyName)
            : base(propertyName)
        {
        }
    }
}
