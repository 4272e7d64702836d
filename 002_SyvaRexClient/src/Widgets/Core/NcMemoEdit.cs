using System.ComponentModel;
using System.Windows.Forms;

namespace SyvaRex.Client.Widgets.Core
{
    /// <summary>
    /// A multi-line NcTextEdit for longer texts; it validates and exchanges data like the
    /// single-line one.
    /// </summary>
    public class NcMemoEdit : NcTextEdit
    {
        public NcMemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }

        public NcMemoEdit(IContainer container)
            : base(container)
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }
    }
}
