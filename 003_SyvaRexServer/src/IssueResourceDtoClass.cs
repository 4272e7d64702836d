/// <summary>
/// Holds string constants for IssueResourceDTO. ClassName gives that name, and each other
/// constant's value equals its identifier.
/// </summary>
public class IssueResourceDtoClass
{
	public const string ClassName = "IssueResourceDTO";
	public const string ResourceRolesFamilyName = "ResourceRolesFamilyName";
	public const string RoleTypeId = "RoleTypeId";
	public const string Id = "Id";
	public const string Count = "Count";

}
