/*
 * Attribute that carries a Type, kept both in the base class and in its own field, which
 * LoadClassType returns.
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.All,
    Inherited = true, AllowMultiple = false)]
    public class LoadClassAttribute : ASimpleCustomAttribute
    {
        private readonly Type _LoadClassType;

        /// <summary>
        /// With this constructor nothing is stored, so LoadClassType returns null.
        /// </summary>
        public LoadClassAttribute()
        {

        }
        public LoadClassAttribute(Type loadClassType) : base(loadClassType)
        {
            _LoadClassType = loadClassType;
        }

        public Type LoadClassType
        {
            get { return _LoadClassType; }
        }
    }
}
