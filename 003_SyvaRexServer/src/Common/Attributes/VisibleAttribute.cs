/*
 * Attribute, allowed once on any target, that hands a value to its base; the parameterless form
 * passes true.
 */
using System;

namespace SyvaRex.Server.Common.Attributes {
  [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
  public class VisibleAttribute : ASimpleCustomAttribute {

    public VisibleAttribute() : this(true) 
    { 
    }

    public VisibleAttribute(object value) : base(value)
		{
		}

	}
	
}
