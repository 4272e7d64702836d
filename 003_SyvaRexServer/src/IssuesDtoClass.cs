/// <summary>
/// Holds string constants for IssuesDTO. ClassName gives that name, and the rest equal their
/// identifiers: description, summary, and the names of the status, component, parent issue, issue
/// type, priority type and project version, plus id and count.
/// </summary>
public class IssuesDtoClass
{
	public const string ClassName = "IssuesDTO";
	public const string Description = "Description";
	public const string Summary = "Summary";
	public const string IssueStatusName = "IssueStatusName";
	public const string ComponentName = "ComponentName";
	public const string IssueParentSummary = "IssueParentSummary";
	public const string IssueTypeName = "IssueTypeName";
	public const string PriorityTypeName = "PriorityTypeName";
	public const string ProjectVersionVersionName = "ProjectVersionVersionName";
	public const string Id = "Id";
	public const string Count = "Count";

}
