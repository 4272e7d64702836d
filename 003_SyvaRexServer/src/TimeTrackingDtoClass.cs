/// <summary>
/// Holds string constants for TimeTrackingDTO. ClassName gives that name, and the rest equal their
/// identifiers: creation date, description, estimated days, hours and minutes, duration from and to
/// dates, issue summary, id and count.
/// </summary>
public class TimeTrackingDtoClass
{
	public const string ClassName = "TimeTrackingDTO";
	public const string DateCreated = "DateCreated";
	public const string Description = "Description";
	public const string EstimatedDays = "EstimatedDays";
	public const string EstimatedHours = "EstimatedHours";
	public const string EstimatedMinutes = "EstimatedMinutes";
	public const string DurationFromDate = "DurationFromDate";
	public const string DurationToDate = "DurationToDate";
	public const string IssueSummary = "IssueSummary";
	public const string Id = "Id";
	public const string Count = "Count";

}
