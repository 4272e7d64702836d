/// <summary>
/// Holds string constants for ExecutableObjectPermissionsDTO. ClassName gives that name, and the
/// rest equal their identifiers: the execute flag and three system object fields.
/// </summary>
public class ExecutableObjectPermissionsDtoClass
{
	public const string ClassName = "ExecutableObjectPermissionsDTO";
	public const string OperationTypeExecute = "OperationTypeExecute";
	public const string IdSystemObject = "IdSystemObject";
	public const string SystemObjectName = "SystemObjectName";
	public const string SystemObjectDescription = "SystemObjectDescription";

}
