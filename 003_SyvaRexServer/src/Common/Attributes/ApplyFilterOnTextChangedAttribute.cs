/*
 * Marker attribute, allowed once on any target, that hands a value to its base; the parameterless
 * form passes true.
 */
using System;

namespace SyvaRex.Server.Common.Attributes {
  [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
  public class ApplyFilterOnTextChangedAttribute : ASimpleCustomAttribute {

    public ApplyFilterOnTextChangedAttribute() 
      : this(true)
    {
    }

    public ApplyFilterOnTextChangedAttribute(object value) : base(value)
		{
		}
	}

}
