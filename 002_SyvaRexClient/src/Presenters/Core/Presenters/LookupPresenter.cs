/*
 * Stores the lookup form given at construction in a private field for this presenter.
 */
using SyvaRex.Client.Common.Presentation.Forms;

namespace SyvaRex.Client.Presenters.Core.Presenters
{
    public class LookupPresenter
    {
        private ILookupForm _View;

        public LookupPresenter(ILookupForm form)
        {
            _View = form;
        }
    }
}
