/*
 * Module table for system users that can open the user form or the set-password form for an id.
 */
using SyvaRex.Client.Common.Core.Controls;

namespace SyvaRex.Client.Common.Security.Controls
{
    public interface ISystemUserListForm : IWindowsModuleTable
    {
        void ShowSetPasswordForm(object idSystemUser);
        void ShowSystemUserForm(object idEntity);
    }
}
