using System;

namespace SyvaRex.Server.Common.Attributes
{
    /// <summary>
    /// The edit mask of a property; the mask string is kept as the base value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class MaskAttribute : ASimpleCustomAttribute
    {
        public MaskAttribute(string mask)
            : base(mask)
        {
        }
    }
}
