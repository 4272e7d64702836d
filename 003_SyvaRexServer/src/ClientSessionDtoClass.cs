/// <summary>
/// Holds string constants for ClientSessionDTO. ClassName gives that name, and the rest equal their
/// identifiers: session start and end, user names, id and count.
/// </summary>
public class ClientSessionDtoClass
{
	public const string ClassName = "ClientSessionDTO";
	public const string SessionStart = "SessionStart";
	public const string SessionEnd = "SessionEnd";
	public const string Username = "Username";
	public const string FirstName = "FirstName";
	public const string LastName = "LastName";
	public const string Id = "Id";
	public const string Count = "Count";

}
