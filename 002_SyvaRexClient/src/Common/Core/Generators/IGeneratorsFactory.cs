/*
 * Creates generators for the menu and for a given main form's navigation bar.
 */
using SyvaRex.Client.Common.Presentation.Forms;

namespace SyvaRex.Client.Common.Core.Generators
{
    public interface IGeneratorsFactory
    {
        IGenerator CreateMenuGenerator();
        IGenerator CreateNavigationBarGenerator(IMainForm form);
    }
}
