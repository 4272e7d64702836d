using System.ComponentModel;
using System.Windows.Forms;

namespace SyvaRex.Client.Widgets.Core.Business
{
    /// <summary>
    /// The edit field of a money amount: an NcTextEdit aligned to the right whose text must
    /// parse as the amount's type (decimal by default).
    /// </summary>
    public class MoneyControl : NcTextEdit
    {
        public MoneyControl()
        {
            TextAlign = HorizontalAlignment.Right;
            ValueType = typeof(decimal);
        }

        public MoneyControl(IContainer container)
            : base(container)
        {
            TextAlign = HorizontalAlignment.Right;
            ValueType = typeof(decimal);
        }
    }
}
