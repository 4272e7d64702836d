/*
 * Marker attribute for any target, inherited and allowed once, that adds no data or behavior to
 * its base attribute.
 */
#region Using Directives

using System;
using SyvaRex.Server.Common.Core.Reflection;

#endregion

namespace SyvaRex.Server.Common.Attributes
{
	[AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
	public class ReadOnlyObjectAttribute : ASimpleCustomAttribute
	{
		public ReadOnlyObjectAttribute() : base() {}
	}
}
