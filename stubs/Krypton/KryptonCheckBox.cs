// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A check box: a WinForms CheckBox (Checked, CheckState, CheckedChanged) that sizes itself to
    /// its text and lets its parent's background show through. The label style is only held.
    /// </summary>
    public class KryptonCheckBox : CheckBox
    {
        private readonly LabelValues _Values;
        private LabelStyle _LabelStyle = LabelStyle.NormalControl;

        public KryptonCheckBox()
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
