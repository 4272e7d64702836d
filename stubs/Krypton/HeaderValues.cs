// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// The content of a header: the heading (the control's own Text), a description drawn after
    /// it and an image. Each change repaints the header.
    /// </summary>
    public class HeaderValues
    {
        private readonly Control _Owner;
        private readonly Action _Changed;
        private string _Description = "";
        private Image _Image;

        internal HeaderValues(Control owner, Action changed)
        {
            _Owner = owner;
            _Changed = changed;
        }

        public string Heading
        {
            get { return _Owner.Text; }
            set { _Owner.Text = value; }
        }

        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value ?? "";
                _Changed();
            }
        }

        public Image Image
        {
            get { return _Image; }
            set
            {
                _Image = value;
                _Changed();
            }
        }
    }
}
