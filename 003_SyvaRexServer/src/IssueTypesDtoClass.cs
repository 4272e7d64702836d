/// <summary>
/// Holds string constants for IssueTypesDTO. ClassName gives that name, and the rest equal their
/// identifiers.
/// </summary>
public class IssueTypesDtoClass
{
	public const string ClassName = "IssueTypesDTO";
	public const string Name = "Name";
	public const string Id = "Id";
	public const string Count = "Count";

}
