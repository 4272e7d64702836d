/// <summary>
/// Holds string constants for ProjectLeaderResourceDTO. ClassName gives that name, and the rest
/// equal their identifiers.
/// </summary>
public class ProjectLeaderResourceDtoClass
{
	public const string ClassName = "ProjectLeaderResourceDTO";
	public const string ResourceRolesFamilyName = "ResourceRolesFamilyName";
	public const string Id = "Id";
	public const string Count = "Count";

}
