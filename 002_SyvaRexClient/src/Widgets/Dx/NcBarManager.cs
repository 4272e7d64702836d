/*
 * Extends the DevExpress BarManager and implements IBarManager. It owns a private component
 * container that InitializeComponent creates and Dispose releases. The container constructor first
 * adds the manager to the given container, so a null container throws there.
 */
#region Usings

using System.ComponentModel;
using DevExpress.XtraBars;
using SyvaRex.Client.Common.Presentation.UserControls;

#endregion

namespace SyvaRex.Client.Widgets.Dx
{
    public class NcBarManager : BarManager, IBarManager
    {
        private IContainer components;

        public NcBarManager()
        {
            InitializeComponent();
        }

        public NcBarManager(IContainer container)
        {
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

        protected void InitializeComponent()
        {
            components = new Container();
        }
    }
}
