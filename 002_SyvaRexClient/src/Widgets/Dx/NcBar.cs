/*
 * A DevExpress Bar that implements IBar and owns a components container, which is created in
 * InitializeComponent and disposed with the bar.
 */
using System.ComponentModel;
using System.Windows.Forms;
using SyvaRex.Client.Common.Presentation.UserControls;

namespace SyvaRex.Client.Widgets.Dx
{
    public class NcBar : DevExpress.XtraBars.Bar, IBar
    {
        private IContainer components = null;

        public NcBar()
        {
            InitializeComponent();
        }
        
        public NcBar(IContainer container)
        {
            // The bar joins the given container before initialising, so it is disposed with that
            // container. A null container throws here.
            container.Add(this);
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
            components = new System.ComponentModel.Container();
        }
    }
}
