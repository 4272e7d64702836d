// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A label that looks like a link: blue underlined text and a hand cursor. It is clicked
    /// through the ordinary Click event.
    /// </summary>
    public class KryptonLinkLabel : KryptonLabel
    {
        public KryptonLinkLabel()
        {
            ForeColor = Color.Blue;
            Cursor = Cursors.Hand;
            Font = new Font(Font, Font.Style | FontStyle.Underline);
        }
    }
}
