using System;

namespace SyvaRex.Server.Common.Attributes
{
	/// <summary>
	/// UseHyperlinkFieldAttribute
	/// </summary>
	[AttributeUsage(AttributeTargets.Property,Inherited=true,AllowMultiple=false)]
	public class UseHyperlinkFieldAttribute : ASimpleCustomAttribute 
	{
		/// <summary>
		/// A marker attribute; its presence on a property is what matters.
		/// </summary>
		public UseHyperlinkFieldAttribute()
			: base()
		{
			
		} // end of UseHyperlinkFieldAttribute

	} // end of UseHyperlinkFieldAttribute
}
