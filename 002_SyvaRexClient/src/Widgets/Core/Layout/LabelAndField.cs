/*
 * Pairs a label control with the input control it describes, so both can be laid out together.
 */
using System.Windows.Forms;

namespace SyvaRex.Client.Widgets.Core.Layout
{
    public class LabelAndField
    {
        public LabelAndField(Control label, Control field)
        {
            Label = label;
            Field = field;
        }

        public Control Label { get; set; }
        public Control Field { get; set; }
    }
}
