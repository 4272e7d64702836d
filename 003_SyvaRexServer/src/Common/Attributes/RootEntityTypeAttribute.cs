/*
 * Attribute for classes and enums that hands an entity type to its base and may also carry a
 * many-to-many DTO type.
 */
using System;

namespace SyvaRex.Server.Common.Attributes {
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum, Inherited = true, AllowMultiple = false)]
  public class RootEntityTypeAttribute : ASimpleCustomAttribute {

    public RootEntityTypeAttribute(Type entityType, Type manyToManyDtoType) : base(entityType)
		{
      ManyToManyDtoType = manyToManyDtoType;
		}

    /// <summary>
    /// With this constructor ManyToManyDtoType stays null unless set later.
    /// </summary>
    public RootEntityTypeAttribute(Type entityType) : base(entityType)
    {
    }

    public Type ManyToManyDtoType { get; set; }

	}
}
