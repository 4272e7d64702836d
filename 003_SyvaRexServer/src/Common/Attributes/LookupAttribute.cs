/*
 * Marks a property with a type, passed to ASimpleCustomAttribute, under the name of the DTO type
 * used for lookups.
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class LookupAttribute : ASimpleCustomAttribute
    {
        public LookupAttribute(Type dtoType)
            : base(dtoType)
        {
        }
    }
}
