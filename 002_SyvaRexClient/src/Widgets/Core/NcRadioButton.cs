using System.ComponentModel;
using ComponentFactory.Krypton.Toolkit;

namespace SyvaRex.Client.Widgets.Core
{
    /// <summary>
    /// The radio button of the Krypton forms.
    /// </summary>
    public class NcRadioButton : KryptonRadioButton
    {
        public NcRadioButton()
        {
        }

        public NcRadioButton(IContainer container)
        {
            container.Add(this);
        }
    }
}
