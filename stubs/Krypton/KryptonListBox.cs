// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A list: a WinForms ListBox, with its Items, DataSource, SelectionMode, SelectedItems,
    /// SetSelected and ClearSelected.
    /// </summary>
    public class KryptonListBox : ListBox
    {
    }
}
