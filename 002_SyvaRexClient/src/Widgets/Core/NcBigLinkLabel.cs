/*
 * Link label subclass of NcLinkLabel that adds only its own component container, created in the
 * constructor and released when the control is disposed.
 */
using System.ComponentModel;

namespace SyvaRex.Client.Widgets.Core
{
    public class NcBigLinkLabel : NcLinkLabel
    {
        private IContainer components;

        public NcBigLinkLabel()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
