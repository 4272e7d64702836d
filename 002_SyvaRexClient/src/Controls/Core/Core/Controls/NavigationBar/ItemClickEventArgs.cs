/*
 * Wraps a NavigationItem as read-only event data, fixed when the arguments are created.
 */
namespace SyvaRex.Client.Controls.Core.Core.Controls.NavigationBar {
    using System;

    public class ItemClickEventArgs : EventArgs {
        private readonly NavigationItem _item;

        public NavigationItem Item {
            get { return _item; }
        }

        /// <summary>
        /// The item is stored as given, with no null check.
        /// </summary>
        public ItemClickEventArgs(NavigationItem item) {
            _item = item;
        }
    }
}
