#region Using

using System;

#endregion

namespace SyvaRex.Server.Common.Attributes.Controls
{
	/// <summary>
	/// It identifies some Entity properties ( int32 and string properties) that, by applying this Attribute, an mruEdit should be set for the
    /// static list provided identified by those types ( types defined by Attribute).
	/// </summary>
	[ AttributeUsage( AttributeTargets.Property , Inherited = true, AllowMultiple = false  ) ]
	public class UseMruEditAttribute : ASimpleCustomAttribute
	{
		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="UseMruEditAttribute"/> class.
		/// </summary>
		public UseMruEditAttribute()
		{
		}

		#endregion
	}
}
