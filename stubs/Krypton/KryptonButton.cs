// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A push button: a WinForms Button, so Click, DialogResult and the form's AcceptButton /
    /// CancelButton (IButtonControl) work as usual. Values.Image is drawn before the text. The
    /// colour scheme is only held.
    /// </summary>
    public class KryptonButton : Button
    {
        private readonly ButtonValues _Values;
        private PaletteMode _PaletteMode = PaletteMode.Global;

        public KryptonButton()
        {
            _Values = new ButtonValues(this);
            TextImageRelation = TextImageRelation.ImageBeforeText;
            UseVisualStyleBackColor = true;
        }

        public ButtonValues Values
        {
            get { return _Values; }
        }

        public PaletteMode PaletteMode
        {
            get { return _PaletteMode; }
            set { _PaletteMode = value; }
        }

        protected override Size DefaultSize
        {
            get { return new Size(90, 25); }
        }
    }
}
