/// <summary>
/// Holds string constants for SystemRolesDTO. ClassName gives that name, and the rest equal their
/// identifiers.
/// </summary>
public class SystemRolesDtoClass
{
	public const string ClassName = "SystemRolesDTO";
	public const string Name = "Name";
	public const string Id = "Id";
	public const string Count = "Count";

}
