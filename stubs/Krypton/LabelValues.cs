// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// The content of a label, check box or radio button: its text, which is the WinForms
    /// control's own Text, so setting it here or on the control is the same thing.
    /// </summary>
    public class LabelValues
    {
        private readonly Control _Owner;

        internal LabelValues(Control owner)
        {
            _Owner = owner;
        }

        public string Text
        {
            get { return _Owner.Text; }
            set { _Owner.Text = value; }
        }
    }
}
