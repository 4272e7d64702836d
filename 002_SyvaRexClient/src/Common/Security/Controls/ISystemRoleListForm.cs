/*
 * Module table that can also open the form for one system role by id.
 */
using SyvaRex.Client.Common.Core.Controls;

namespace SyvaRex.Client.Common.Security.Controls
{
    public interface ISystemRoleListForm : IWindowsModuleTable
    {
        void ShowSystemRoleForm(object idEntity);
    }
}
