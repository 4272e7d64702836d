/// <summary>
/// Holds string constants for ProjectVersionsDTO. ClassName gives that name, and the rest equal
/// their identifiers: description, released flag, version name and number, project description, id
/// and count.
/// </summary>
public class ProjectVersionsDtoClass
{
	public const string ClassName = "ProjectVersionsDTO";
	public const string Description = "Description";
	public const string IsReleased = "IsReleased";
	public const string VersionName = "VersionName";
	public const string VersionNumber = "VersionNumber";
	public const string ProjectDescription = "ProjectDescription";
	public const string Id = "Id";
	public const string Count = "Count";

}
