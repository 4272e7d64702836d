/*
 * Marks a property with an integer length stored as the base Value, which
 * AttributeManager.FieldLengthAttributeValue reads.
 */
using System;
using SyvaRex.Server.Common.Core.Enums;

namespace SyvaRex.Server.Common.Attributes {
  [AttributeUsage( AttributeTargets.Property, Inherited = true, AllowMultiple = false )]
  public class FieldLengthAttribute : ASimpleCustomAttribute {
    public FieldLengthAttribute( int length ) : base( length ) {}
  }
}
