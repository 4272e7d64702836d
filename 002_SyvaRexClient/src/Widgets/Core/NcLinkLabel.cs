/*
 * A Krypton link label that disposes its component container along with itself; its initialisation
 * turns automatic sizing off.
 */
using ComponentFactory.Krypton.Toolkit;

namespace SyvaRex.Client.Widgets.Core
{
    public class NcLinkLabel : KryptonLinkLabel
    {
        #region GUI Generated Code
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            // components stays null unless InitializeComponent ran, hence the check before
            // disposing it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoSize = false;
        }
        #endregion
    }
}
