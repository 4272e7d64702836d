/*
 * Attribute that carries a Type, handed to the base class; it may appear once per target and is
 * inherited.
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
    [AttributeUsage(AttributeTargets.All,
        Inherited = true, AllowMultiple = false)]
    public class DatabaseTypeAttribute : ASimpleCustomAttribute
    {
        public DatabaseTypeAttribute(Type databaseType)
            : base(databaseType)
        {
        }
    }
}
