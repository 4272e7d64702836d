
/*
 * Marker attribute that stores a value in its base class; the parameterless constructor passes
 * true, and the other constructor passes any object through unchanged.
 */
namespace SyvaRex.Server.Common.Attributes
{
	[System.AttributeUsage(System.AttributeTargets.All, Inherited = true, AllowMultiple = false)]
	public class DefaultEnterEnabledAttribute : ASimpleCustomAttribute
	{
		public DefaultEnterEnabledAttribute()
			: this(true)
		{
			
		}

		public DefaultEnterEnabledAttribute(object value)
			: base(value)
		{
		}
	}
}
