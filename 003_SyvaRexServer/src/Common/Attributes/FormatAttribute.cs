using System;
using SyvaRex.Server.Common.Core.Enums;

namespace SyvaRex.Server.Common.Attributes
{
    /// <summary>
    /// An attribute which defines the format in which attribute value will be displayed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class FormatAttribute : ASimpleCustomAttribute
    {
        /// <summary>
        /// Parametrized constructor 
        /// </summary>
        /// <param name="value">One value of the FormatType enumeration which indicates the format in which attribute value will be displayed.</param>
        public FormatAttribute(CoreEnums.FormatType value) : base(value)
        {
        }
    }

}
