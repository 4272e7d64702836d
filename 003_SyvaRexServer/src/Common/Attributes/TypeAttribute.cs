using System;

namespace SyvaRex.Server.Common.Attributes
{
	/// <summary>
	/// Set implementation type in case of an interface declaration (collection, DTO etc)
	/// </summary>
	[ AttributeUsage( AttributeTargets.All , Inherited = true, AllowMultiple = false  ) ]
	public class TypeAttribute : ASimpleCustomAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TypeAttribute"/> class.
		/// </summary>
		/// <param name="type">
		/// A <see cref="System.Type"/>
		/// </param>
		public TypeAttribute(String type) : base (type)
		{
		}
	}
}
