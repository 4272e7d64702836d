/// <summary>
/// Holds string constants for EmailAddressesDTO. ClassName gives that name, and the rest equal
/// their identifiers.
/// </summary>
public class EmailAddressesDtoClass
{
	public const string ClassName = "EmailAddressesDTO";
	public const string Email = "Email";
	public const string Id = "Id";
	public const string Count = "Count";

}
