/// <summary>
/// Holds string constants for ProjectsDTO. ClassName gives that name, and every other constant's
/// value equals its identifier.
/// </summary>
public class ProjectsDtoClass
{
	public const string ClassName = "ProjectsDTO";
	public const string Id = "Id";
	public const string Description = "Description";
	public const string DurationFromDate = "DurationFromDate";
	public const string DurationToDate = "DurationToDate";
	public const string Count = "Count";

}
