// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// The caption of a group box: the heading is the WinForms group box's own Text.
    /// </summary>
    public class GroupBoxValues
    {
        private readonly Control _Owner;

        internal GroupBoxValues(Control owner)
        {
            _Owner = owner;
        }

        public string Heading
        {
            get { return _Owner.Text; }
            set { _Owner.Text = value; }
        }
    }
}
