/*
 * Explorer that takes navigation groups as controls through AddNavigationGroup.
 */
using System.Windows.Forms;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    public interface INavigationBarExplorer
    {
        void AddNavigationGroup(Control control);
    }
}
