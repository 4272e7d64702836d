// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A text box: a WinForms TextBox, with its Text, ReadOnly, selection, Validating and
    /// multi-line members.
    /// </summary>
    public class KryptonTextBox : TextBox
    {
    }
}
