/// <summary>
/// Holds string constants for ResourceRoleTypeDTO. ClassName gives that name, and every other
/// constant's value equals its identifier.
/// </summary>
public class ResourceRoleTypeDtoClass
{
	public const string ClassName = "ResourceRoleTypeDTO";
	public const string Description = "Description";
	public const string Name = "Name";
	public const string PartyType = "PartyType";
	public const string Id = "Id";
	public const string Count = "Count";

}
