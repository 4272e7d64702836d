using System;
using System.Collections;
using DevExpress.XtraBars;
using SyvaRex.Client.Common.Presentation.Actions;

namespace SyvaRex.Client.Controls.Dx.Common.Actions
{
    /// <summary>
    /// A button of a DevExpress toolbar that performs the module action of its key (for example
    /// "AddRecord") on the active module; the button shows only while the active module supports
    /// the key. The DevExpress twin of ToolbarActionListener.
    /// </summary>
    public class DxToolbarActionListener : AToolbarItemActionListener
    {
        public DxToolbarActionListener(BarItem barItem, object key)
            : base(barItem)
        {
            _Key = key;
            barItem.ItemClick += delegate(object sender, ItemClickEventArgs e) { DoItemClick(sender, e); };
            ActionsManager.RegisterListener(this);
        }

        public BarItem Item
        {
            get { return (BarItem)Control; }
        }

        public override void DoItemClick(object sender, EventArgs e)
        {
            ActionsManager.PerformAction(this, sender, e);
        }

        public override bool Visible
        {
            get { return Item.Visibility != BarItemVisibility.Never; }
            set { Item.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
        }

        public override bool Enabled
        {
            get { return Item.Enabled; }
            set { Item.Enabled = value; }
        }
    }

    /// <summary>
    /// A DevExpress toolbar that the module forms name in their toolbar managers (for example
    /// "mainMenu"): it is enabled while a module that names it is active.
    /// </summary>
    public class DxToolbarBarListener : ANcToolbarItemActionListener
    {
        public DxToolbarBarListener(Bar bar, object key)
            : base(bar)
        {
            _Key = key;
            ToolbarsManager.RegisterBar(this);
        }

        public Bar Bar
        {
            get { return (Bar)Control; }
        }

        public override void DoItemClick(object sender, EventArgs e)
        {
        }

        public override bool Visible
        {
            get { return Bar.Visible; }
            set { Bar.Visible = value; }
        }

        /// <summary>
        /// The bar is enabled when its items are.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                foreach (LinkPersistInfo info in Bar.LinksPersistInfo)
                {
                    if (info.Item.Enabled)
                    {
                        return true;
                    }
                }
                return false;
            }
            set
            {
                foreach (LinkPersistInfo info in Bar.LinksPersistInfo)
                {
                    info.Item.Enabled = value;
                }
            }
        }

        /// <summary>
        /// The links of a DevExpress bar are read through Bar.LinksPersistInfo; they are no
        /// CollectionBase, so none is given here.
        /// </summary>
        public override CollectionBase LinksPersistInfo
        {
            get { return null; }
        }

        public override int Offset
        {
            get { return Bar.DockCol; }
            set { Bar.DockCol = value; }
        }
    }
}
