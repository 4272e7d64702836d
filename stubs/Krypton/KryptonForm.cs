// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A top-level window: a plain WinForms Form. The colour scheme is only held; the window keeps
    /// the system frame and the colours its own code gives it.
    /// </summary>
    public class KryptonForm : Form
    {
        private PaletteMode _PaletteMode = PaletteMode.Global;

        public PaletteMode PaletteMode
        {
            get { return _PaletteMode; }
            set { _PaletteMode = value; }
        }
    }
}
