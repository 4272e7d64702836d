/// <summary>
/// Holds string constants for EntityAuditsDTO. ClassName gives that name, and the rest equal their
/// identifiers: audit event time, object instance id, operation type, system object name, username,
/// id and count.
/// </summary>
public class EntityAuditsDtoClass
{
	public const string ClassName = "EntityAuditsDTO";
	public const string AuditEventTime = "AuditEventTime";
	public const string IdObjectInstance = "IdObjectInstance";
	public const string OperationType = "OperationType";
	public const string SystemObjectName = "SystemObjectName";
	public const string Username = "Username";
	public const string Id = "Id";
	public const string Count = "Count";

}
