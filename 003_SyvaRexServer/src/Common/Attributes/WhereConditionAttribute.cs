/*
 * Attribute for any kind of member that passes a value to ASimpleCustomAttribute and can also
 * carry an integer array and a parameter name.
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public class WhereConditionAttribute : ASimpleCustomAttribute
    {
        private readonly int[] _param;
        private readonly string _paramName;

        /// <summary>
        /// With this constructor Param and ParamName stay null, so readers must check for null
        /// before using them.
        /// </summary>
        public WhereConditionAttribute(object value)
            : base(value)
        {
        }

        public WhereConditionAttribute(object value, int[] param, string paramName)
            : base(value)
        {
            _param = param;
            _paramName = paramName;
        }

        public int[] Param
        {
            get
            {
                return _param;
            }
        }

        public string ParamName
        {
            get
            {
                return _paramName;
            }
        }
    }
}
