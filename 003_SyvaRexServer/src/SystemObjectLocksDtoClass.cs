/// <summary>
/// Holds string constants for SystemObjectLocksDTO. ClassName gives that name, and the rest equal
/// their identifiers: object instance id, lock begin, system user, system object, id and count.
/// </summary>
public class SystemObjectLocksDtoClass
{
	public const string ClassName = "SystemObjectLocksDTO";
	public const string IdObjectInstance = "IdObjectInstance";
	public const string LockBegin = "LockBegin";
	public const string SystemUser = "SystemUser";
	public const string SystemObject = "SystemObject";
	public const string Id = "Id";
	public const string Count = "Count";

}
