using System;
using System.Windows.Forms;
using log4net;
using SyvaRex.Client.Common.Presentation.Actions;

namespace SyvaRex.Client.Controls.Core.Common.Actions
{
    //========================
    // ToolbarActionListener
    //========================

    /// <summary>
    /// Provides basic handling of generic ToolStripItems (buttons, comboboxes, etc)
    /// </summary>
    public class ToolbarActionListener : AToolbarItemActionListener
    {
        //__________
        // Constants

        private static readonly ILog _Log = LogManager.GetLogger(typeof(ToolbarActionListener));

        //____________
        // Properties

        /// <summary>
        /// Gets the item associated with this listener.
        /// </summary>
        public ToolStripItem Item
        {
            get
            {
                // The cast throws InvalidCastException if the base Control is not a ToolStripItem;
                // the constructor always passes one.
                var item = (ToolStripItem) Control;
                return item;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item is visible.
        /// </summary>
        public override bool Visible
        {
            get
            {
                return Item.Visible;
            }
            set
            {
                // Either branch sets Item.Visible to value; reading it back can still return false
                // while the owning strip is hidden.
                if (value)
                {
                    Item.Visible = true;
                }
                else
                {
                    Item.Visible = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item is enabled.
        /// </summary>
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

        //________________
        // Public Methods
        
        public ToolbarActionListener(ToolStripItem barItem) : base(barItem)
        {
            // The handler is attached for the listener's lifetime and is never detached here, so
            // the item's Click event keeps this listener reachable as long as the item is.
            EventHandler onClick = DoItemClick;
            barItem.Click += onClick;
        }

        /// <summary>
        /// All we have to do is pass the request to the ActionsManager.
        /// </summary>
        /// <param name="sender">Posting object</param>
        /// <param name="e">Event arguments</param>
        public override void DoItemClick(object sender, EventArgs e)
        {
            // Clicks are not handled locally; this listener and the original sender go to
            // ActionsManager, so action logic stays in one place.
            ActionsManager.PerformAction(this, sender, e);
        }
    }
}
