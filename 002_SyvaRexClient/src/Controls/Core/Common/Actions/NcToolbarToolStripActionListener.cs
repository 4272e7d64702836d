/*
 * Adapts a WinForms ToolStrip to the toolbar listener contract. Visibility and enabled state are
 * forwarded to the strip, while clicks, persisted links and offset are answered with no-ops or
 * fixed values.
 */
using System;
using SyvaRex.Client.Common.Presentation.Actions;
using System.Windows.Forms;
using System.Collections;

namespace SyvaRex.Client.Controls.Core.Common.Actions
{ 
    public class NcToolbarToolStripActionListener : ANcToolbarItemActionListener
    {
        public NcToolbarToolStripActionListener(ToolStrip bar) : base(bar)
        {
        }

        public ToolStrip Item
        {
            get
            {
                // The constructor only accepts a ToolStrip, so this cast succeeds for every
                // instance built through it.
                return Control as ToolStrip;
            }
        }  

        public override bool Visible
        {
            get
            {
                return Item.Visible;
            }
            set
            {
                Item.Visible = value;
                foreach (ToolStripItem item in Item.Items)
                {
                    item.Visible = true;
                }
            }
        }
        
        public override CollectionBase LinksPersistInfo
        {
            get
            {
                // No links collection is provided for a ToolStrip, so callers must handle null
                // here.
                return null;
            }
        }

        public override int Offset
        {
            get
            {
                // Always 0; values written to the setter are discarded.
                return 0;
            }
            set
            {                
            }
        }

        public override bool Enabled
        {
            get
            {
                return Item.Enabled;
            }
            set
            {
                Item.Enabled = value;
            }
        }

        public override void DoItemClick(object sender, EventArgs e)
        {
            return;
        }
    }
}
