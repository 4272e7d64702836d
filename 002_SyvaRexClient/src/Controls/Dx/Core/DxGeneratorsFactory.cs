/*
 * Supplies the DevExpress-based generators behind the IGeneratorsFactory contract: each call
 * returns a new menu generator, or a navigation bar generator bound to the given main form.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Controls.Dx.Core.Navigation;
using SyvaRex.Client.Common.Presentation.Forms;

namespace SyvaRex.Client.Controls.Dx.Core
{
    public class DxGeneratorsFactory : IGeneratorsFactory
    {
        public IGenerator CreateMenuGenerator()
        {
            return new DxMenuGenerator();
        }

        public IGenerator CreateNavigationBarGenerator(IMainForm form)
        {
            return new DxNavigationBarGenerator(form);
        }
    }
}
