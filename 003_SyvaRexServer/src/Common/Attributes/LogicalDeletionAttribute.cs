using System;

namespace SyvaRex.Server.Common.Attributes
{
    /// <summary>
    /// Marks an entity that is deleted logically: instead of removing the row, the property named
    /// by PropertyName is set to DeletedValue.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class LogicalDeletionAttribute : Attribute
    {
        private readonly object _DeletedValue;

        /// <param name="propertyName">Property that flags the record as deleted</param>
        /// <param name="deletedValue">Value of that property for a deleted record</param>
        public LogicalDeletionAttribute(string propertyName, object deletedValue)
        {
            PropertyName = propertyName;
            _DeletedValue = deletedValue;
        }

        public object DeletedValue
        {
            get { return _DeletedValue; }
        }

        public string PropertyName { get; set; }
    }
}
