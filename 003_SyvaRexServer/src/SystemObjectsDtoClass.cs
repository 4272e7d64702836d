/// <summary>
/// Holds string constants for SystemObjectsDTO. ClassName gives that name, and the rest equal their
/// identifiers: the system object type and its name, object name, the lock type and its name,
/// description, id and count.
/// </summary>
public class SystemObjectsDtoClass
{
	public const string ClassName = "SystemObjectsDTO";
	public const string SystemObjectType = "SystemObjectType";
	public const string SystemObjectTypeName = "SystemObjectTypeName";
	public const string Name = "Name";
	public const string LockType = "LockType";
	public const string LockTypeName = "LockTypeName";
	public const string Description = "Description";
	public const string Id = "Id";
	public const string Count = "Count";

}
