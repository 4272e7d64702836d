using System;

namespace SyvaRex.Server.Common.Attributes
{
    /// <summary>
    /// Names the type of the entity's primary key (Id); the type is kept as the base value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class PrimaryKeyTypeAttribute : ASimpleCustomAttribute
    {
        public PrimaryKeyTypeAttribute(Type primaryKeyType)
            : base(primaryKeyType)
        {
        }
    }
}
