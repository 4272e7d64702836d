// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// The content of a button: its text and image, which are the WinForms button's own Text and
    /// Image, so setting either here or on the button is the same thing.
    /// </summary>
    public class ButtonValues
    {
        private readonly ButtonBase _Owner;

        internal ButtonValues(ButtonBase owner)
        {
            _Owner = owner;
        }

        public string Text
        {
            get { return _Owner.Text; }
            set { _Owner.Text = value; }
        }

        /// <summary>
        /// Shown before the text, the two centred together.
        /// </summary>
        public Image Image
        {
            get { return _Owner.Image; }
            set { _Owner.Image = value; }
        }
    }
}
