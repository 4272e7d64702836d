/// <summary>
/// Holds string constants for PersonsDTO. ClassName gives that name, and each other constant equals
/// its identifier.
/// </summary>
public class PersonsDtoClass
{
	public const string ClassName = "PersonsDTO";
	public const string FamilyName = "FamilyName";
	public const string GivenName = "GivenName";
	public const string Id = "Id";
	public const string Count = "Count";

}
