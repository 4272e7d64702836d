/// <summary>
/// Holds string constants for EntityFiltersDTO. ClassName gives that name, and the rest equal their
/// identifiers.
/// </summary>
public class EntityFiltersDtoClass
{
	public const string ClassName = "EntityFiltersDTO";
	public const string Name = "Name";
	public const string Id = "Id";
	public const string Count = "Count";

}
