// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A radio button: a WinForms RadioButton, so the buttons of one parent exclude each other.
    /// It sizes itself to its text and lets its parent's background show through. The label
    /// style is only held.
    /// </summary>
    public class KryptonRadioButton : RadioButton
    {
        private readonly LabelValues _Values;
        private LabelStyle _LabelStyle = LabelStyle.NormalControl;

        public KryptonRadioButton()
        {
            _Values = new LabelValues(this);
            AutoSize = true;
            BackColor = Color.Transparent;
        }

        public LabelValues Values
        {
            get { return _Values; }
        }

        public LabelStyle LabelStyle
        {
            get { return _LabelStyle; }
            set { _LabelStyle = value; }
        }
    }
}
