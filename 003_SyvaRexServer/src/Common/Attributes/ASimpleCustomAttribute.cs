using System;

namespace SyvaRex.Server.Common.Attributes
{
    /// <summary>
    /// Abstract Class that will implement a default GetValue method
    /// </summary>
    public abstract class ASimpleCustomAttribute : Attribute
    {
        /// <summary>
        /// Shared backing value for attributes that carry a single argument.
        /// </summary>
        protected object _Value;

        protected ASimpleCustomAttribute()
        {
        }

        /// <summary>
        /// Public constructor on an abstract class is usable only from derived attributes.
        /// </summary>
        public ASimpleCustomAttribute(object value)
        {
            _Value = value;
        }

        public virtual object Value
        {
            get {return _Value;}
            set {_Value = value;}
        }
    }
}
