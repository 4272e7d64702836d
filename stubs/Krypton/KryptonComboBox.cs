// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System.ComponentModel;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A drop-down list: a WinForms ComboBox, with its Items, DataSource, Display/ValueMember,
    /// selection members and events. Designer code brackets its set-up with BeginInit/EndInit;
    /// layout is held back meanwhile and done once at the end.
    /// </summary>
    public class KryptonComboBox : ComboBox, ISupportInitialize
    {
        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout(false);
        }
    }
}
