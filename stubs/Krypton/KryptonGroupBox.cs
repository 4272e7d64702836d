// A small replacement for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), written for this
// project; it is not the vendor's code. Its controls hand the work on to System.Windows.Forms.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A captioned frame: a WinForms GroupBox showing Values.Heading, filled by a panel that holds
    /// the content (callers add their controls to Panel.Controls). The colour scheme is only held.
    /// </summary>
    public class KryptonGroupBox : GroupBox, ISupportInitialize
    {
        private readonly KryptonPanel _Panel;
        private readonly GroupBoxValues _Values;
        private PaletteMode _PaletteMode = PaletteMode.Global;

        public KryptonGroupBox()
        {
            _Values = new GroupBoxValues(this);
            _Panel = new KryptonPanel();
            _Panel.Name = "Panel";
            _Panel.Dock = DockStyle.Fill;
            _Panel.TabIndex = 0;
            Controls.Add(_Panel);
            FitPanel();
        }

        public KryptonPanel Panel
        {
            get { return _Panel; }
        }

        public GroupBoxValues Values
        {
            get { return _Values; }
        }

        public PaletteMode PaletteMode
        {
            get { return _PaletteMode; }
            set { _PaletteMode = value; }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitPanel();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitPanel();
        }

        /// <summary>
        /// Gives the panel the inside of the frame at once. Designer code sizes the group box
        /// while its layout is suspended and never lays it out again, so docking alone would
        /// leave the panel at its first size.
        /// </summary>
        private void FitPanel()
        {
            if (_Panel != null)
            {
                _Panel.Bounds = DisplayRectangle;
            }
        }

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
