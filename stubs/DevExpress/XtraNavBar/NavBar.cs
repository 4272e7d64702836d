// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The navigation bar is an explorer bar built from System.Windows.Forms controls: a
// scrolling panel with a header per group (click to expand or collapse) and a LinkLabel per item link.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraNavBar.ViewInfo;

namespace DevExpress.XtraNavBar
{
    public enum SkinExplorerBarViewScrollStyle
    {
        Default,
        Buttons,
        ScrollBar
    }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link)
        {
            Link = link;
        }

        public NavBarItemLink Link { get; private set; }
    }

    public delegate void NavBarGroupEventHandler(object sender, NavBarGroupEventArgs e);

    public class NavBarGroupEventArgs : EventArgs
    {
        public NavBarGroupEventArgs(NavBarGroup group)
        {
            Group = group;
        }

        public NavBarGroup Group { get; private set; }
    }

    /// <summary>
    /// A group or item of the navigation bar.
    /// </summary>
    public class NavElement : Component
    {
        private string _Caption = string.Empty;
        private string _Name = string.Empty;
        private string _Hint = string.Empty;
        private Image _SmallImage;
        private Image _LargeImage;
        private bool _Visible = true;
        private readonly AppearanceObject _Appearance = new AppearanceObject();
        private readonly AppearanceObject _AppearanceHotTracked = new AppearanceObject();
        private readonly AppearanceObject _AppearancePressed = new AppearanceObject();

        public NavElement()
        {
            EventHandler changed = delegate { Changed(); };
            _Appearance.Changed += changed;
            _AppearanceHotTracked.Changed += changed;
            _AppearancePressed.Changed += changed;
        }

        public string Caption { get { return _Caption; } set { _Caption = value ?? string.Empty; Changed(); } }
        public string Name { get { return _Name; } set { _Name = value ?? string.Empty; } }
        public string Hint { get { return _Hint; } set { _Hint = value ?? string.Empty; Changed(); } }
        public Image SmallImage { get { return _SmallImage; } set { _SmallImage = value; Changed(); } }
        public Image LargeImage { get { return _LargeImage; } set { _LargeImage = value; Changed(); } }
        public bool Visible { get { return _Visible; } set { _Visible = value; Changed(); } }
        public object Tag { get; set; }
        public AppearanceObject Appearance { get { return _Appearance; } }
        public AppearanceObject AppearanceHotTracked { get { return _AppearanceHotTracked; } }
        public AppearanceObject AppearancePressed { get { return _AppearancePressed; } }

        [Browsable(false)]
        public NavBarControl NavBar { get; internal set; }

        protected void Changed()
        {
            if (NavBar != null)
                NavBar.LayoutLinks();
        }

        public override string ToString()
        {
            return _Caption;
        }
    }

    /// <summary>
    /// A command of the navigation bar, shown by its links in groups.
    /// </summary>
    public class NavBarItem : NavElement
    {
        private bool _Enabled = true;
        private readonly List<NavBarItemLink> _Links = new List<NavBarItemLink>();

        public event NavBarLinkEventHandler LinkClicked;
        public event NavBarLinkEventHandler LinkPressed;

        public NavBarItem()
        {
        }

        public NavBarItem(string caption) : this()
        {
            Caption = caption;
        }

        public bool Enabled { get { return _Enabled; } set { _Enabled = value; Changed(); } }

        [Browsable(false)]
        public IList<NavBarItemLink> Links { get { return _Links; } }

        internal void AddLink(NavBarItemLink link)
        {
            _Links.Add(link);
        }

        internal void RaiseLinkClicked(NavBarItemLink link)
        {
            NavBarLinkEventArgs args = new NavBarLinkEventArgs(link);
            NavBarLinkEventHandler pressed = LinkPressed;
            if (pressed != null)
                pressed(this, args);
            NavBarLinkEventHandler clicked = LinkClicked;
            if (clicked != null)
                clicked(this, args);
        }
    }

    /// <summary>
    /// Shows an item in a group.
    /// </summary>
    public class NavBarItemLink
    {
        private bool _Visible = true;

        public NavBarItemLink(NavBarItem item)
        {
            Item = item;
            item.AddLink(this);
        }

        public NavBarItem Item { get; private set; }
        public NavBarGroup Group { get; internal set; }

        public string Caption { get { return Item.Caption; } }

        public bool Enabled { get { return Item.Enabled; } }

        public bool Visible
        {
            get { return _Visible && Item.Visible; }
            set
            {
                _Visible = value;
                if (Group != null && Group.NavBar != null)
                    Group.NavBar.LayoutLinks();
            }
        }

        /// <summary>
        /// Clicks the link from code.
        /// </summary>
        public void PerformClick()
        {
            if (!Enabled)
                return;
            Item.RaiseLinkClicked(this);
            NavBarControl navBar = Group != null ? Group.NavBar : Item.NavBar;
            if (navBar != null)
                navBar.RaiseLinkClicked(this);
        }
    }

    public class NavLinkCollection : IEnumerable<NavBarItemLink>, IEnumerable
    {
        private readonly List<NavBarItemLink> _Links = new List<NavBarItemLink>();
        private readonly NavBarGroup _Group;

        internal NavLinkCollection(NavBarGroup group)
        {
            _Group = group;
        }

        public int Count { get { return _Links.Count; } }
        public NavBarItemLink this[int index] { get { return _Links[index]; } }

        public NavBarItemLink Add(NavBarItem item)
        {
            return Add(new NavBarItemLink(item));
        }

        public NavBarItemLink Add(NavBarItemLink link)
        {
            link.Group = _Group;
            _Links.Add(link);
            _Group.OnLinksChanged();
            return link;
        }

        public void AddRange(NavBarItemLink[] links)
        {
            foreach (NavBarItemLink link in links)
            {
                link.Group = _Group;
                _Links.Add(link);
            }
            _Group.OnLinksChanged();
        }

        public void Remove(NavBarItemLink link)
        {
            if (_Links.Remove(link))
                _Group.OnLinksChanged();
        }

        public void Clear()
        {
            _Links.Clear();
            _Group.OnLinksChanged();
        }

        public IEnumerator<NavBarItemLink> GetEnumerator()
        {
            return _Links.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Links.GetEnumerator();
        }
    }

    /// <summary>
    /// A group of links under a header that expands and collapses.
    /// </summary>
    public class NavBarGroup : NavElement
    {
        private readonly NavLinkCollection _ItemLinks;
        private bool _Expanded;

        public NavBarGroup()
        {
            _ItemLinks = new NavLinkCollection(this);
        }

        public NavBarGroup(string caption) : this()
        {
            Caption = caption;
        }

        public NavLinkCollection ItemLinks { get { return _ItemLinks; } }

        public bool Expanded
        {
            get { return _Expanded; }
            set
            {
                if (_Expanded == value)
                    return;
                _Expanded = value;
                if (NavBar != null)
                    NavBar.OnGroupExpandedChanged(this);
            }
        }

        public NavBarItemLink AddItem()
        {
            NavBarItem item = new NavBarItem();
            if (NavBar != null)
                NavBar.Items.Add(item);
            return _ItemLinks.Add(item);
        }

        internal void OnLinksChanged()
        {
            Changed();
        }
    }

    public class NavGroupCollection : IEnumerable<NavBarGroup>, IEnumerable
    {
        private readonly List<NavBarGroup> _Groups = new List<NavBarGroup>();
        private readonly NavBarControl _NavBar;

        internal NavGroupCollection(NavBarControl navBar)
        {
            _NavBar = navBar;
        }

        public int Count { get { return _Groups.Count; } }
        public NavBarGroup this[int index] { get { return _Groups[index]; } }

        public NavBarGroup Add(NavBarGroup group)
        {
            _Groups.Add(group);
            group.NavBar = _NavBar;
            _NavBar.LayoutLinks();
            return group;
        }

        public NavBarGroup Add()
        {
            return Add(new NavBarGroup());
        }

        public void AddRange(NavBarGroup[] groups)
        {
            foreach (NavBarGroup group in groups)
            {
                _Groups.Add(group);
                group.NavBar = _NavBar;
            }
            _NavBar.LayoutLinks();
        }

        public void Remove(NavBarGroup group)
        {
            if (_Groups.Remove(group))
                _NavBar.LayoutLinks();
        }

        public void Clear()
        {
            _Groups.Clear();
            _NavBar.LayoutLinks();
        }

        public IEnumerator<NavBarGroup> GetEnumerator()
        {
            return _Groups.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Groups.GetEnumerator();
        }
    }

    public class NavItemCollection : IEnumerable<NavBarItem>, IEnumerable
    {
        private readonly List<NavBarItem> _Items = new List<NavBarItem>();
        private readonly NavBarControl _NavBar;

        internal NavItemCollection(NavBarControl navBar)
        {
            _NavBar = navBar;
        }

        public int Count { get { return _Items.Count; } }
        public NavBarItem this[int index] { get { return _Items[index]; } }

        public NavBarItem Add(NavBarItem item)
        {
            if (!_Items.Contains(item))
                _Items.Add(item);
            item.NavBar = _NavBar;
            return item;
        }

        public NavBarItem Add()
        {
            return Add(new NavBarItem());
        }

        public void AddRange(NavElement[] items)
        {
            foreach (NavElement element in items)
            {
                NavBarItem item = element as NavBarItem;
                if (item != null)
                    Add(item);
            }
        }

        public void Clear()
        {
            _Items.Clear();
        }

        public IEnumerator<NavBarItem> GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Items.GetEnumerator();
        }
    }

    public class NavPaneOptions
    {
        public NavPaneOptions()
        {
            ShowExpandButton = true;
            ExpandedWidth = 180;
        }

        public int ExpandedWidth { get; set; }
        public bool ShowExpandButton { get; set; }
        public bool ShowOverflowPanel { get; set; }
    }

    /// <summary>
    /// An explorer bar: group headers with their links below, in a scrolling panel.
    /// </summary>
    public class NavBarControl : Control, ISupportInitialize
    {
        private const int GroupHeaderHeight = 24;
        private readonly NavGroupCollection _Groups;
        private readonly NavItemCollection _Items;
        private readonly NavPaneOptions _OptionsNavPane = new NavPaneOptions();
        private readonly UserLookAndFeel _LookAndFeel = new UserLookAndFeel();
        private readonly Panel _Panel = new Panel();
        private NavBarGroup _ActiveGroup;
        private BorderStyles _BorderStyle = BorderStyles.Default;
        private bool _ExplorerBarShowGroupButtons = true;
        private int _LinkInterval = 3;
        private int _InitLock;
        private ToolTip _ToolTip;

        public event NavBarGroupEventHandler GroupExpanded;
        public event NavBarGroupEventHandler GroupCollapsed;
        public event NavBarLinkEventHandler LinkClicked;
        public event EventHandler ActiveGroupChanged;

        public NavBarControl()
        {
            _Groups = new NavGroupCollection(this);
            _Items = new NavItemCollection(this);
            _Panel.Dock = DockStyle.Fill;
            _Panel.AutoScroll = true;
            Controls.Add(_Panel);
            BackColor = SystemColors.Window;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public NavGroupCollection Groups { get { return _Groups; } }
        public NavItemCollection Items { get { return _Items; } }
        public NavPaneOptions OptionsNavPane { get { return _OptionsNavPane; } }
        public UserLookAndFeel LookAndFeel { get { return _LookAndFeel; } }
        public SkinExplorerBarViewScrollStyle SkinExplorerBarViewScrollStyle { get; set; }

        /// <summary>
        /// The painting style; the bar is always drawn as an explorer bar, so this is recorded only.
        /// </summary>
        public BaseViewInfoRegistrator View { get; set; }

        public NavBarGroup ActiveGroup
        {
            get { return _ActiveGroup; }
            set
            {
                if (_ActiveGroup == value)
                    return;
                _ActiveGroup = value;
                EventHandler handler = ActiveGroupChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        public BorderStyles BorderStyle
        {
            get { return _BorderStyle; }
            set
            {
                _BorderStyle = value;
                Padding = value == BorderStyles.NoBorder ? Padding.Empty : new Padding(1);
                Invalidate();
            }
        }

        /// <summary>
        /// Whether group headers show an expand/collapse button (and toggle when clicked).
        /// </summary>
        public bool ExplorerBarShowGroupButtons
        {
            get { return _ExplorerBarShowGroupButtons; }
            set { _ExplorerBarShowGroupButtons = value; LayoutLinks(); }
        }

        /// <summary>
        /// The space between links, in pixels.
        /// </summary>
        public int LinkInterval
        {
            get { return _LinkInterval; }
            set { _LinkInterval = Math.Max(0, value); LayoutLinks(); }
        }

        internal void RaiseLinkClicked(NavBarItemLink link)
        {
            NavBarLinkEventHandler handler = LinkClicked;
            if (handler != null)
                handler(this, new NavBarLinkEventArgs(link));
        }

        internal void OnGroupExpandedChanged(NavBarGroup group)
        {
            LayoutLinks();
            if (_InitLock > 0)
                return;
            NavBarGroupEventHandler handler = group.Expanded ? GroupExpanded : GroupCollapsed;
            if (handler != null)
                handler(this, new NavBarGroupEventArgs(group));
        }

        /// <summary>
        /// Rebuilds the headers and links from the groups.
        /// </summary>
        internal void LayoutLinks()
        {
            if (_InitLock > 0)
                return;
            _Panel.SuspendLayout();
            foreach (Control control in new List<Control>(ControlsOf(_Panel)))
            {
                _Panel.Controls.Remove(control);
                control.Dispose();
            }
            int y = 2;
            int width = Math.Max(20, _Panel.ClientSize.Width - 4);
            foreach (NavBarGroup group in _Groups)
            {
                if (!group.Visible)
                    continue;
                GroupHeader header = new GroupHeader(this, group);
                header.SetBounds(2, y, width, GroupHeaderHeight);
                header.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                _Panel.Controls.Add(header);
                y += GroupHeaderHeight + 2;
                if (!group.Expanded)
                    continue;
                foreach (NavBarItemLink link in group.ItemLinks)
                {
                    if (!link.Visible)
                        continue;
                    LinkLabel label = CreateLinkLabel(link);
                    Image image = link.Item.SmallImage;
                    int left = image == null ? 10 : 14 + image.Width;
                    label.SetBounds(left, y, width - left, label.PreferredHeight + 2);
                    label.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                    _Panel.Controls.Add(label);
                    if (image != null)
                        _Panel.Controls.Add(new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.CenterImage, Bounds = new Rectangle(10, y, image.Width, label.Height) });
                    y += label.Height + _LinkInterval;
                }
                y += 4;
            }
            _Panel.ResumeLayout(true);
        }

        private static IEnumerable<Control> ControlsOf(Control parent)
        {
            foreach (Control control in parent.Controls)
                yield return control;
        }

        private LinkLabel CreateLinkLabel(NavBarItemLink link)
        {
            NavBarItem item = link.Item;
            LinkLabel label = new LinkLabel();
            label.AutoSize = false;
            label.Text = item.Caption;
            label.Enabled = item.Enabled;
            label.LinkBehavior = LinkBehavior.HoverUnderline;
            label.Font = item.Appearance.GetFont(Font);
            label.LinkColor = item.Appearance.GetForeColor(SystemColors.HotTrack);
            label.ActiveLinkColor = item.AppearancePressed.GetForeColor(SystemColors.Highlight);
            label.TextAlign = ContentAlignment.MiddleLeft;
            if (item.SmallImage != null)
                label.MinimumSize = new Size(0, item.SmallImage.Height + 2);
            if (!string.IsNullOrEmpty(item.Hint))
            {
                if (_ToolTip == null)
                    _ToolTip = new ToolTip();
                _ToolTip.SetToolTip(label, item.Hint);
            }
            label.LinkClicked += delegate { link.PerformClick(); };
            return label;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_BorderStyle != BorderStyles.NoBorder)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        public void BeginInit()
        {
            _InitLock++;
        }

        public void EndInit()
        {
            if (_InitLock > 0 && --_InitLock == 0)
                LayoutLinks();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _ToolTip != null)
            {
                _ToolTip.Dispose();
                _ToolTip = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The header of a group: caption, image and expand button; a click toggles the group.
        /// </summary>
        private class GroupHeader : Control
        {
            private readonly NavBarControl _Owner;
            private readonly NavBarGroup _Group;

            public GroupHeader(NavBarControl owner, NavBarGroup group)
            {
                _Owner = owner;
                _Group = group;
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
                Cursor = owner._ExplorerBarShowGroupButtons ? Cursors.Hand : Cursors.Default;
                Font = group.Appearance.GetFont(owner.Font);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Rectangle bounds = ClientRectangle;
                using (SolidBrush back = new SolidBrush(_Group.Appearance.GetBackColor(SystemColors.InactiveCaption)))
                    e.Graphics.FillRectangle(back, bounds);
                int x = 6;
                if (_Group.SmallImage != null)
                {
                    e.Graphics.DrawImage(_Group.SmallImage, x, (bounds.Height - _Group.SmallImage.Height) / 2, _Group.SmallImage.Width, _Group.SmallImage.Height);
                    x += _Group.SmallImage.Width + 4;
                }
                Color fore = _Group.Appearance.GetForeColor(SystemColors.InactiveCaptionText);
                using (Font bold = new Font(Font, FontStyle.Bold))
                    TextRenderer.DrawText(e.Graphics, _Group.Caption, bold, new Rectangle(x, 0, bounds.Width - x - 20, bounds.Height), fore,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                if (_Owner._ExplorerBarShowGroupButtons)
                {
                    string chevron = _Group.Expanded ? "\u25B2" : "\u25BC";
                    TextRenderer.DrawText(e.Graphics, chevron, Font, new Rectangle(bounds.Width - 20, 0, 18, bounds.Height), fore,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }

            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
                _Owner.ActiveGroup = _Group;
                if (e.Button == MouseButtons.Left && _Owner._ExplorerBarShowGroupButtons)
                    _Group.Expanded = !_Group.Expanded;
            }
        }
    }
}
