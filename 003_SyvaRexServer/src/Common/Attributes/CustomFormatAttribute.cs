/*
 * Property attribute, allowed once per property, that hands an optional string value to its base
 * attribute; the parameterless constructor passes none.
 */
#region Using Directives

using System;
using SyvaRex.Server.Common.Core.Reflection;

#endregion

namespace SyvaRex.Server.Common.Attributes
{
	[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
	public class CustomFormatAttribute : ASimpleCustomAttribute
	{
		public CustomFormatAttribute() : base() {}

        public CustomFormatAttribute(string value)
            : base(value)
		{
		}
	}
}
