/// <summary>
/// Holds string constants for PartiesSystemUsersDTO. ClassName gives that name, and the rest equal
/// their identifiers: authentication type, email, first and last name, deleted and superuser flags,
/// password, username, the many-to-many entity id, id and count.
/// </summary>
public class PartiesSystemUsersDtoClass
{
	public const string ClassName = "PartiesSystemUsersDTO";
	public const string AuthenticationType = "AuthenticationType";
	public const string Email = "Email";
	public const string FirstName = "FirstName";
	public const string IsDeleted = "IsDeleted";
	public const string IsSuperuser = "IsSuperuser";
	public const string LastName = "LastName";
	public const string Password = "Password";
	public const string Username = "Username";
	public const string ManyToManyEntityId = "ManyToManyEntityId";
	public const string Id = "Id";
	public const string Count = "Count";

}
