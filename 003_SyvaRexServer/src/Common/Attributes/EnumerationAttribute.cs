
/*
 * Marker attribute for any target that carries no value of its own.
 */
namespace SyvaRex.Server.Common.Attributes
{
	[System.AttributeUsage(System.AttributeTargets.All, Inherited = true, AllowMultiple = false)]
	public class EnumerationAttribute : ASimpleCustomAttribute
	{

		public EnumerationAttribute()
		{
		}

	}
}
