/*
 * Module table that can also open the form for one system object by id.
 */
using SyvaRex.Client.Common.Core.Controls;

namespace SyvaRex.Client.Common.Security.Controls
{
    public interface ISystemObjectListForm : IWindowsModuleTable
    {
        void ShowSystemObjectForm(object idEntity);
    }
}
