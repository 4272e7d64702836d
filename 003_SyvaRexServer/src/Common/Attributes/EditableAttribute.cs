/*
 * Marker attribute, allowed once on any target, whose only constructor hands nothing to its base.
 */
using System;

namespace SyvaRex.Server.Common.Attributes {

  [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
	public class EditableAttribute : ASimpleCustomAttribute {

      public EditableAttribute() : base() { }
	}

}
