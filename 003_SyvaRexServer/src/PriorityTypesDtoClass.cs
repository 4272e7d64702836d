/// <summary>
/// Holds string constants for PriorityTypesDTO. ClassName gives that name, and the rest equal their
/// identifiers.
/// </summary>
public class PriorityTypesDtoClass
{
	public const string ClassName = "PriorityTypesDTO";
	public const string Name = "Name";
	public const string Id = "Id";
	public const string Count = "Count";

}
