using System;

namespace SyvaRex.Server.Common.Attributes
{
	/// <summary>
	/// Custom attribute where sortIndex defines where is the property sorted.
	/// Sorting is solved at generator.
	/// </summary>
	[AttributeUsage( AttributeTargets.All, Inherited = true, AllowMultiple = false  )]
	public class SortAttribute : ASimpleCustomAttribute
	{
		/// <summary>
		/// Initilizes a new instance of the <see cref="SortAttribute"/> class.
		/// </summary>
		/// <param name="sortIndex">
		/// the Sort Index where is this property.
		/// </param>
		public SortAttribute(int sortIndex) : base(sortIndex)
		{
		}
	}
}
