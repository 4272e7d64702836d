using System;

namespace SyvaRex.Server.Common.Attributes
{
    /// <summary>
    /// ExpressionIn marks an attribute of the entity which will be marked as mandatory if the boolean value of the specified expression is encountered inside an array of values (step 2).
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public class ExpressionInAttribute : Attribute
    {
        /// <summary>
        /// The caller's array is kept by reference, so later changes to it show through Values.
        /// </summary>
        private readonly object[] _Values;

        /// <summary>
        /// ExpressionIn marks an attribute of the entity as mandatory if
        /// RelativeEntityProperty which points to the attribute of related entity, contains value exacty as the one specified by the value parameter
        /// </summary>
        /// <param name="propertyName">RelativeEntityProperty which points to the attribute of the same entity</param>
        /// <param name="values">Values (array) which will be compared</param>
        public ExpressionInAttribute(string propertyName, object[] values)
        {
            // Neither argument is checked, so null is stored as given.
            _Values = values;
            PropertyName = propertyName;
        }

        /// <summary>
        /// Values attribut of the attribute.
        /// </summary>
        public object[] Values
        {
            get { return _Values; }
        }

        /// <summary>
        /// PropertyName Attribute
        /// </summary>
        public string PropertyName { get; set; }
    }
}
