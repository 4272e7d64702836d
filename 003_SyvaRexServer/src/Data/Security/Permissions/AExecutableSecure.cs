/*
 * Base for secure executable objects: every instance adds a check of code 4 for its own runtime
 * type to the permission list it gets from ASecure.
 */
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Server.Data.Security.Permissions
{
    public abstract class AExecutableSecure : ASecure, IExecutableObject
    {
        protected AExecutableSecure()
        {
            // GetType inside the base constructor still returns the concrete subclass, so the
            // check targets the derived type.
            AddExecutePermissionToCheck(this);
        }
        protected void AddExecutePermissionToCheck(IExecutableObject executableObject)
        {
            PermissionDataList.Add(CreateCheckPermission(executableObject.GetType(), 4));
        }
    }
}
