
namespace SyvaRex.Server.Common.Attributes
{
	/// <summary>
	/// Atributom oznacavamo klase kojima moze da pristupa samo superuser.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	class AllowOnlyForSuperuserAttribute : ASimpleCustomAttribute
	{
		/// <summary>
		/// The flag is passed on to the base attribute, so applying it with false is allowed.
		/// </summary>
		public AllowOnlyForSuperuserAttribute(bool value)
			: base(value)
		{
		}
    }
}
