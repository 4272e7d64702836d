// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The view of an item link: the System.Windows.Forms.ToolStripItem that shows it.
using System.Windows.Forms;

namespace DevExpress.XtraBars.ViewInfo
{
    public class BarLinkViewInfo
    {
        public BarLinkViewInfo(BarItemLink link, bool inMenu)
        {
            Link = link;
            InMenu = inMenu;
            ToolStripItem = link.Item.CreateToolStripItem(link, inMenu);
            ToolStripItem.Tag = link;
            link.ViewInfo = this;
        }

        public BarItemLink Link { get; private set; }
        public ToolStripItem ToolStripItem { get; private set; }

        /// <summary>
        /// Shown in a drop-down menu (rather than on a bar).
        /// </summary>
        public bool InMenu { get; private set; }

        /// <summary>
        /// Puts the item's current caption, image and state on the ToolStripItem.
        /// </summary>
        public void Update()
        {
            Link.Item.UpdateToolStripItem(ToolStripItem, InMenu);
            if (!Link.Visible)
                ToolStripItem.Available = false;
        }

        public void Rebuild()
        {
            Update();
        }

        /// <summary>
        /// Replaces the ToolStripItems of a strip or drop-down with those of the links, with a
        /// separator before each link that begins a group.
        /// </summary>
        public static void FillItems(ToolStripItemCollection target, BarItemLinkCollection links, bool inMenu)
        {
            target.Clear();
            foreach (BarItemLink link in links)
            {
                if (link.BeginGroup && target.Count > 0)
                    target.Add(new ToolStripSeparator());
                BarLinkViewInfo viewInfo = new BarLinkViewInfo(link, inMenu);
                target.Add(viewInfo.ToolStripItem);
                viewInfo.Update();
            }
        }
    }
}
