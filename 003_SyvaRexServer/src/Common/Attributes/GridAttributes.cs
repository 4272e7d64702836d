/*
 * Declares two marker attributes with no members, each allowed once per property and inherited by
 * overriding properties.
 */
using System;

namespace SyvaRex.Server.Common.Attributes
{
	[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
	public class UseMemoFieldAttribute : ASimpleCustomAttribute
	{
	}

	[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class UseImageEditableAttribute : ASimpleCustomAttribute
	{
	}
}
