/// <summary>
/// Holds string constants for ResourceDTO. ClassName gives that name, and the rest equal their
/// identifiers.
/// </summary>
public class ResourceDtoClass
{
	public const string ClassName = "ResourceDTO";
	public const string RoleTypeId = "RoleTypeId";
	public const string Id = "Id";
	public const string Count = "Count";

}
