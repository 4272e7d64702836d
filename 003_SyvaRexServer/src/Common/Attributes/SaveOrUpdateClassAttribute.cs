/*
 * Attaches an optional Type to any target and exposes it read-only; the parameterless constructor
 * leaves it null.
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public class SaveOrUpdateClassAttribute : ASimpleCustomAttribute
    {
        private readonly Type _SaveOrUpdateClassType;

        public SaveOrUpdateClassAttribute()
        {


        }

        /// <summary>
        /// The type is handed to the base constructor as well as kept in this class's own field.
        /// </summary>
        public SaveOrUpdateClassAttribute(Type saveOrUpdateClassType)
            : base(saveOrUpdateClassType)
        {
            _SaveOrUpdateClassType = saveOrUpdateClassType;
        }

        public Type SaveOrUpdateClassType
        {
            get { return _SaveOrUpdateClassType; }
        }
    }
}
