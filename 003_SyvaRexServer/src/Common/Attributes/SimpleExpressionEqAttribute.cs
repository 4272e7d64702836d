using System;

namespace SyvaRex.Server.Common.Attributes
{
    /// <summary>
    /// Restricts the records of an entity offered as a many-to-one data source to those whose
    /// property PropertyName equals Value (an array of values means any of them).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class SimpleExpressionEqAttribute : Attribute
    {
        private readonly object _Value;

        /// <param name="propertyName">Property of the entity to compare</param>
        /// <param name="value">Value the property must equal</param>
        public SimpleExpressionEqAttribute(string propertyName, object value)
        {
            PropertyName = propertyName;
            _Value = value;
        }

        public object Value
        {
            get { return _Value; }
        }

        public string PropertyName { get; set; }
    }
}
