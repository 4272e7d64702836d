/*
 * Hands the main form to the base presenter and also keeps its own reference to it.
 */
using SyvaRex.Client.Common.Presentation.Forms;

namespace SyvaRex.Client.Presenters.Core.Presenters
{
    public class DxMainModulePresenter : MsMainModulePresenter
    {
        private IMainForm _View;

        public DxMainModulePresenter(IMainForm view)
            : base(view)
        {
            _View = view;
        }
    }
}
