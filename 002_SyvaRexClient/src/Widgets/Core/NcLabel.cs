using System.ComponentModel;
using ComponentFactory.Krypton.Toolkit;

namespace SyvaRex.Client.Widgets.Core
{
    /// <summary>
    /// The label of the Krypton forms: a KryptonLabel that can be created for a designer
    /// container.
    /// </summary>
    public class NcLabel : KryptonLabel
    {
        public NcLabel()
        {
        }

        public NcLabel(IContainer container)
        {
            container.Add(this);
        }
    }
}
