/// <summary>
/// Holds string constants for ComponentsDTO. ClassName gives that name, and every other constant
/// equals its own identifier.
/// </summary>
public class ComponentsDtoClass
{
	public const string ClassName = "ComponentsDTO";
	public const string Name = "Name";
	public const string Description = "Description";
	public const string ProjectDescription = "ProjectDescription";
	public const string Id = "Id";
	public const string Count = "Count";

}
