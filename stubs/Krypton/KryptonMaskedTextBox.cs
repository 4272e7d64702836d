// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A masked text box: a WinForms MaskedTextBox, with its Mask, PasswordChar and
    /// TextMaskFormat.
    /// </summary>
    public class KryptonMaskedTextBox : MaskedTextBox
    {
    }
}
