using System;

namespace SyvaRex.Server.Common.Attributes
{
    /// <summary>
    /// This custom attribute marks a collection attribute (an attribute of a domain class whose type is an association table) which will be eagerly fetched (if needed).
    /// Default constructor sets this behaviour to true.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public class LoadDetailCollectionsAtOnceAttribute : ASimpleCustomAttribute
    {
        /// <summary>
        /// Default constructor which sets the load detail collections behaviour to true
        /// </summary>
        public LoadDetailCollectionsAtOnceAttribute() : base(true)
        {
        }

        /// <summary>
        /// Parametrized constructor 
        /// </summary>
        /// <param name="value">Boolean value which sets load detail collection behaviour. If set to true collections which will be loaded eagerly (if needed) otherwise not.</param>
        public LoadDetailCollectionsAtOnceAttribute(Object value)
            : base(value)
        {
        }
    }
}
