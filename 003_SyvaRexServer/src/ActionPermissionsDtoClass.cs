/// <summary>
/// Holds string constants for ActionPermissionsDTO. ClassName gives that DTO name, and every other
/// constant's value equals its own identifier: four menu and navigation operation flags and three
/// system object fields.
/// </summary>
public class ActionPermissionsDtoClass
{
	public const string ClassName = "ActionPermissionsDTO";
	public const string OperationTypeEnabledInMenu = "OperationTypeEnabledInMenu";
	public const string OperationTypeVisibleInMenu = "OperationTypeVisibleInMenu";
	public const string OperationTypeEnabledInNavigation = "OperationTypeEnabledInNavigation";
	public const string OperationTypeVisibleInNavigation = "OperationTypeVisibleInNavigation";
	public const string IdSystemObject = "IdSystemObject";
	public const string SystemObjectName = "SystemObjectName";
	public const string SystemObjectDescription = "SystemObjectDescription";

}
