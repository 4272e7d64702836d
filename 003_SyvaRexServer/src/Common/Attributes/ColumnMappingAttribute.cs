/*
 * Marks a property with a field name given at construction; one instance is allowed per property,
 * it applies to inherited properties too, and the name is read-only afterwards.
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class ColumnMappingAttribute : ASimpleCustomAttribute
    {
        private readonly string _FieldName;

        /// <param name="fieldName">FieldName</param>
        public ColumnMappingAttribute(string fieldName)
        {
            _FieldName = fieldName;
        }

        public string FieldName
        {
            get
            {
                return _FieldName;
            }
        }
    }
}
