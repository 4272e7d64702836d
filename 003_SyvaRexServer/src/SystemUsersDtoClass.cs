/// <summary>
/// Holds string constants for SystemUsersDTO. ClassName gives that name, and the rest equal their
/// identifiers: first and last name, username, email, the authentication type and its name, the
/// superuser flag, id and count.
/// </summary>
public class SystemUsersDtoClass
{
	public const string ClassName = "SystemUsersDTO";
	public const string FirstName = "FirstName";
	public const string LastName = "LastName";
	public const string Username = "Username";
	public const string Email = "Email";
	public const string AuthenticationType = "AuthenticationType";
	public const string IsSuperuser = "IsSuperuser";
	public const string AuthenticationTypeName = "AuthenticationTypeName";
	public const string Id = "Id";
	public const string Count = "Count";

}
