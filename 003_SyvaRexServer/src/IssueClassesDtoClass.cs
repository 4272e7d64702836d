/// <summary>
/// Holds string constants for IssueClassesDTO. ClassName gives that name, and each other constant
/// equals its identifier.
/// </summary>
public class IssueClassesDtoClass
{
	public const string ClassName = "IssueClassesDTO";
	public const string Name = "Name";
	public const string IsReadOnly = "IsReadOnly";
	public const string Id = "Id";
	public const string Count = "Count";

}
