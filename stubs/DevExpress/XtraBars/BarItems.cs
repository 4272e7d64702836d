// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Bar items are commands (buttons, sub-menus, static texts, editors) that the bars
// show as System.Windows.Forms ToolStripItems in MenuStrips, ToolStrips and StatusStrips.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    [Flags]
    public enum BarCanDockStyle
    {
        None = 0,
        Floating = 1,
        Left = 2,
        Top = 4,
        Right = 8,
        Bottom = 16,
        Standalone = 32,
        All = 63
    }

    public enum BarDockStyle
    {
        None,
        Left,
        Top,
        Right,
        Bottom,
        Standalone
    }

    public enum BarItemVisibility
    {
        Always,
        Never,
        OnlyInCustomizing,
        OnlyInRuntime
    }

    public enum BarItemLinkAlignment
    {
        Default,
        Left,
        Right
    }

    public enum BarStaticItemSize
    {
        None,
        Content,
        Spring
    }

    /// <summary>
    /// A keyboard shortcut of a bar item.
    /// </summary>
    public class BarShortcut
    {
        public static readonly BarShortcut Empty = new BarShortcut(Keys.None);

        public BarShortcut(Shortcut shortcut) : this((Keys)shortcut)
        {
        }

        public BarShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; private set; }

        public bool IsExist
        {
            get { return Key != Keys.None; }
        }

        public override string ToString()
        {
            return IsExist ? new KeysConverter().ConvertToString(Key) : string.Empty;
        }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }

    /// <summary>
    /// A command shown on bars and menus. Setting its properties updates the ToolStripItems that
    /// show it.
    /// </summary>
    public class BarItem : Component
    {
        private string _Caption = string.Empty;
        private string _Name = string.Empty;
        private int _Id = -1;
        private Image _Glyph;
        private Image _LargeGlyph;
        private bool _Enabled = true;
        private BarItemVisibility _Visibility = BarItemVisibility.Always;
        private BarItemLinkAlignment _Alignment = BarItemLinkAlignment.Default;
        private BarShortcut _ItemShortcut = BarShortcut.Empty;
        private string _Hint = string.Empty;
        private SuperToolTip _SuperTip;
        private readonly AppearanceObject _Appearance = new AppearanceObject();
        private readonly List<BarItemLink> _Links = new List<BarItemLink>();
        private BarManager _Manager;

        public event ItemClickEventHandler ItemClick;

        public BarItem()
        {
            _Appearance.Changed += delegate { OnItemChanged(); };
        }

        public string Caption { get { return _Caption; } set { _Caption = value ?? string.Empty; OnItemChanged(); } }
        public string Name { get { return _Name; } set { _Name = value ?? string.Empty; } }
        public int Id { get { return _Id; } set { _Id = value; } }
        public Image Glyph { get { return _Glyph; } set { _Glyph = value; OnItemChanged(); } }
        public Image LargeGlyph { get { return _LargeGlyph; } set { _LargeGlyph = value; OnItemChanged(); } }
        public bool Enabled { get { return _Enabled; } set { _Enabled = value; OnItemChanged(); } }
        public BarItemVisibility Visibility { get { return _Visibility; } set { _Visibility = value; OnItemChanged(); } }
        public BarItemLinkAlignment Alignment { get { return _Alignment; } set { _Alignment = value; OnItemChanged(); } }
        public string Hint { get { return _Hint; } set { _Hint = value ?? string.Empty; OnItemChanged(); } }
        public SuperToolTip SuperTip { get { return _SuperTip; } set { _SuperTip = value; OnItemChanged(); } }
        public AppearanceObject Appearance { get { return _Appearance; } }
        public object Tag { get; set; }

        public BarShortcut ItemShortcut
        {
            get { return _ItemShortcut; }
            set { _ItemShortcut = value ?? BarShortcut.Empty; OnItemChanged(); }
        }

        /// <summary>
        /// The bar manager the item belongs to.
        /// </summary>
        [Browsable(false)]
        public BarManager Manager
        {
            get { return _Manager; }
            set { _Manager = value; }
        }

        /// <summary>
        /// The places the item is shown in.
        /// </summary>
        [Browsable(false)]
        public IList<BarItemLink> Links { get { return _Links; } }

        internal void AddLink(BarItemLink link)
        {
            _Links.Add(link);
        }

        internal void RemoveLink(BarItemLink link)
        {
            _Links.Remove(link);
        }

        /// <summary>
        /// Whether the item is shown at run time.
        /// </summary>
        public bool IsVisible
        {
            get { return _Visibility == BarItemVisibility.Always || _Visibility == BarItemVisibility.OnlyInRuntime; }
        }

        /// <summary>
        /// Clicks the item from code.
        /// </summary>
        public void PerformClick()
        {
            OnClick(_Links.Count > 0 ? _Links[0] : null);
        }

        /// <summary>
        /// The item was clicked through one of its links.
        /// </summary>
        protected internal virtual void OnClick(BarItemLink link)
        {
            if (!_Enabled)
                return;
            ItemClickEventArgs args = new ItemClickEventArgs(this, link);
            ItemClickEventHandler handler = ItemClick;
            if (handler != null)
                handler(this, args);
            if (_Manager != null)
                _Manager.RaiseItemClick(args);
        }

        /// <summary>
        /// Updates every ToolStripItem that shows this item.
        /// </summary>
        protected void OnItemChanged()
        {
            foreach (BarItemLink link in _Links.ToArray())
            {
                if (link.ViewInfo != null)
                    link.ViewInfo.Update();
            }
        }

        /// <summary>
        /// Makes the ToolStripItem that shows a link of this item in a menu (drop-down) or on a bar.
        /// </summary>
        protected internal virtual ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripItem item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            item.Click += delegate { OnClick(link); };
            return item;
        }

        /// <summary>
        /// Puts the item's caption, image, state and tooltip on its ToolStripItem.
        /// </summary>
        protected internal virtual void UpdateToolStripItem(ToolStripItem item, bool inMenu)
        {
            // The text of a hosted editor is its value, not the caption.
            if (!(item is ToolStripControlHost))
                item.Text = _Caption;
            item.Image = _Glyph;
            item.Enabled = _Enabled;
            item.Available = IsVisible;
            item.Alignment = _Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            string tip = _SuperTip != null && !_SuperTip.IsEmpty ? _SuperTip.ToString() : _Hint;
            item.ToolTipText = string.IsNullOrEmpty(tip) ? _Caption : tip;
            if (!inMenu)
                item.DisplayStyle = _Glyph != null && string.IsNullOrEmpty(_Caption) ? ToolStripItemDisplayStyle.Image
                    : _Glyph != null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text;
            ToolStripMenuItem menuItem = item as ToolStripMenuItem;
            if (menuItem != null)
                menuItem.ShortcutKeyDisplayString = _ItemShortcut.IsExist ? _ItemShortcut.ToString() : null;
            _Appearance.ApplyTo(item);
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(_Caption) ? _Name : _Caption;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (BarItemLink link in _Links.ToArray())
                {
                    if (link.Holder != null)
                        link.Holder.Remove(link);
                }
            }
            base.Dispose(disposing);
        }
    }

    internal static class AppearanceToolStripExtensions
    {
        public static void ApplyTo(this AppearanceObject appearance, ToolStripItem item)
        {
            if (appearance.ShouldUseBackColor)
                item.BackColor = appearance.BackColor;
            if (appearance.ShouldUseForeColor)
                item.ForeColor = appearance.ForeColor;
            if (appearance.ShouldUseFont)
                item.Font = appearance.Font;
        }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem()
        {
        }

        public BarButtonItem(BarManager manager, string caption)
        {
            Caption = caption;
            if (manager != null)
                manager.Items.Add(this);
        }
    }

    /// <summary>
    /// An item with a check mark that each click toggles.
    /// </summary>
    public class BarCheckItem : BarItem
    {
        private bool _Checked;

        public event ItemClickEventHandler CheckedChanged;

        public bool Checked
        {
            get { return _Checked; }
            set
            {
                if (_Checked == value)
                    return;
                _Checked = value;
                OnItemChanged();
                ItemClickEventHandler handler = CheckedChanged;
                if (handler != null)
                    handler(this, new ItemClickEventArgs(this, Links.Count > 0 ? Links[0] : null));
            }
        }

        protected internal override void OnClick(BarItemLink link)
        {
            if (!Enabled)
                return;
            Checked = !Checked;
            base.OnClick(link);
        }

        protected internal override void UpdateToolStripItem(ToolStripItem item, bool inMenu)
        {
            base.UpdateToolStripItem(item, inMenu);
            ToolStripMenuItem menuItem = item as ToolStripMenuItem;
            if (menuItem != null)
                menuItem.Checked = _Checked;
            ToolStripButton button = item as ToolStripButton;
            if (button != null)
                button.Checked = _Checked;
        }
    }

    /// <summary>
    /// A text on a bar (a status label on a status bar).
    /// </summary>
    public class BarStaticItem : BarItem
    {
        private StringAlignment _TextAlignment = StringAlignment.Center;
        private BorderStyles _Border = BorderStyles.Default;
        private BarStaticItemSize _AutoSize = BarStaticItemSize.Content;
        private int _Width = 32;

        public StringAlignment TextAlignment { get { return _TextAlignment; } set { _TextAlignment = value; OnItemChanged(); } }
        public BorderStyles Border { get { return _Border; } set { _Border = value; OnItemChanged(); } }
        public BarStaticItemSize AutoSize { get { return _AutoSize; } set { _AutoSize = value; OnItemChanged(); } }
        public int Width { get { return _Width; } set { _Width = value; OnItemChanged(); } }

        protected internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripItem label = link.Holder != null && link.Holder.IsStatusBar ? new ToolStripStatusLabel() : new ToolStripLabel();
            label.Click += delegate { OnClick(link); };
            return label;
        }

        protected internal override void UpdateToolStripItem(ToolStripItem item, bool inMenu)
        {
            base.UpdateToolStripItem(item, inMenu);
            item.TextAlign = _TextAlignment == StringAlignment.Near ? ContentAlignment.MiddleLeft
                : _TextAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
            ToolStripStatusLabel status = item as ToolStripStatusLabel;
            if (status != null)
            {
                status.BorderSides = _Border == BorderStyles.NoBorder ? ToolStripStatusLabelBorderSides.None : ToolStripStatusLabelBorderSides.All;
                bool wholeRow = item.Owner != null && item.Owner.Tag is Bar && ((Bar)item.Owner.Tag).OptionsBar.UseWholeRow;
                status.Spring = _AutoSize == BarStaticItemSize.Spring || (wholeRow && _AutoSize != BarStaticItemSize.None);
                status.AutoSize = _AutoSize != BarStaticItemSize.None;
                if (_AutoSize == BarStaticItemSize.None)
                    status.Width = _Width;
            }
            item.ToolTipText = string.IsNullOrEmpty(Hint) ? null : Hint;
        }
    }

    /// <summary>
    /// An editor on a bar: a progress bar for RepositoryItemProgressBar, else the repository
    /// item's editor in a ToolStripControlHost.
    /// </summary>
    public class BarEditItem : BarItem
    {
        private RepositoryItem _Edit;
        private object _EditValue;
        private int _Width = 100;

        public event EventHandler EditValueChanged;

        public RepositoryItem Edit
        {
            get { return _Edit; }
            set { _Edit = value; OnItemChanged(); }
        }

        public object EditValue
        {
            get { return _EditValue; }
            set
            {
                if (Equals(_EditValue, value))
                    return;
                _EditValue = value;
                OnItemChanged();
                EventHandler handler = EditValueChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        public int Width { get { return _Width; } set { _Width = value; OnItemChanged(); } }

        protected internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            if (_Edit is RepositoryItemProgressBar)
                return new ToolStripProgressBar();
            if (_Edit == null)
                return new ToolStripLabel();
            BaseEdit editor = _Edit.CreateEditor();
            editor.Properties.Assign(_Edit);
            editor.SetInplaceType(InplaceType.Bars);
            editor.EditValue = _EditValue;
            editor.EditValueChanged += delegate { EditValue = editor.EditValue; };
            ToolStripControlHost host = new ToolStripControlHost(editor);
            return host;
        }

        protected internal override void UpdateToolStripItem(ToolStripItem item, bool inMenu)
        {
            base.UpdateToolStripItem(item, inMenu);
            ToolStripProgressBar progress = item as ToolStripProgressBar;
            RepositoryItemProgressBar settings = _Edit as RepositoryItemProgressBar;
            if (progress != null && settings != null)
            {
                progress.Minimum = Math.Min(settings.Minimum, settings.Maximum);
                progress.Maximum = Math.Max(settings.Minimum, settings.Maximum);
                int value = 0;
                try
                {
                    value = _EditValue == null ? progress.Minimum : Convert.ToInt32(_EditValue);
                }
                catch (Exception)
                {
                }
                progress.Value = Math.Max(progress.Minimum, Math.Min(progress.Maximum, value));
                progress.Width = _Width;
                return;
            }
            ToolStripControlHost host = item as ToolStripControlHost;
            if (host != null)
            {
                host.Width = _Width;
                BaseEdit editor = host.Control as BaseEdit;
                if (editor != null && !Equals(editor.EditValue, _EditValue))
                    editor.EditValue = _EditValue;
            }
        }
    }

    /// <summary>
    /// An item that holds links to other items (a sub-menu).
    /// </summary>
    public class BarLinkContainerItem : BarItem, IBarLinkHolder
    {
        private readonly BarItemLinkCollection _ItemLinks;
        private readonly LinksInfo _LinksPersistInfo;

        public BarLinkContainerItem()
        {
            _ItemLinks = new BarItemLinkCollection(this);
            _LinksPersistInfo = new LinksInfo(_ItemLinks);
        }

        /// <summary>
        /// The links of the sub-menu; adding here adds the item to the sub-menu.
        /// </summary>
        public LinksInfo LinksPersistInfo { get { return _LinksPersistInfo; } }

        public BarItemLinkCollection ItemLinks { get { return _ItemLinks; } }

        public BarItemLink AddItem(BarItem item)
        {
            return _ItemLinks.Add(item);
        }

        public void AddItems(BarItem[] items)
        {
            foreach (BarItem item in items)
                _ItemLinks.Add(item);
        }

        bool IBarLinkHolder.IsStatusBar
        {
            get { return false; }
        }

        void IBarLinkHolder.OnLinksChanged()
        {
            OnItemChanged();
            foreach (BarItemLink link in Links)
            {
                if (link.ViewInfo != null)
                    link.ViewInfo.Rebuild();
            }
        }

        void IBarLinkHolder.Remove(BarItemLink link)
        {
            _ItemLinks.Remove(link);
        }

        protected internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            return inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
        }

        protected internal override void UpdateToolStripItem(ToolStripItem item, bool inMenu)
        {
            base.UpdateToolStripItem(item, inMenu);
            ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
            if (dropDown != null)
                BarLinkViewInfo.FillItems(dropDown.DropDownItems, _ItemLinks, true);
        }

        /// <summary>
        /// Clicking a sub-menu only opens it; ItemClick comes from the items inside.
        /// </summary>
        protected internal override void OnClick(BarItemLink link)
        {
        }
    }

    public class BarSubItem : BarLinkContainerItem
    {
    }

    /// <summary>
    /// Something that holds item links: a bar, a sub-menu or a ribbon status bar.
    /// </summary>
    public interface IBarLinkHolder
    {
        bool IsStatusBar { get; }
        void OnLinksChanged();
        void Remove(BarItemLink link);
    }

    /// <summary>
    /// A link shows an item in one place (a bar or a sub-menu).
    /// </summary>
    public class BarItemLink
    {
        private bool _BeginGroup;
        private bool _Visible = true;

        internal BarItemLink(BarItem item, IBarLinkHolder holder, bool beginGroup)
        {
            Item = item;
            Holder = holder;
            _BeginGroup = beginGroup;
        }

        public BarItem Item { get; private set; }
        public IBarLinkHolder Holder { get; private set; }

        public bool BeginGroup
        {
            get { return _BeginGroup; }
            set
            {
                _BeginGroup = value;
                if (Holder != null)
                    Holder.OnLinksChanged();
            }
        }

        public bool Visible
        {
            get { return _Visible; }
            set
            {
                _Visible = value;
                if (ViewInfo != null)
                    ViewInfo.Update();
            }
        }

        public string Caption
        {
            get { return Item.Caption; }
        }

        /// <summary>
        /// The ToolStripItem currently showing the link.
        /// </summary>
        [Browsable(false)]
        public BarLinkViewInfo ViewInfo { get; internal set; }

        internal void Detach()
        {
            Holder = null;
        }
    }

    /// <summary>
    /// The links of a bar or sub-menu.
    /// </summary>
    public class BarItemLinkCollection : IEnumerable<BarItemLink>, IEnumerable
    {
        private readonly List<BarItemLink> _Links = new List<BarItemLink>();
        private readonly IBarLinkHolder _Holder;

        public BarItemLinkCollection(IBarLinkHolder holder)
        {
            _Holder = holder;
        }

        public int Count { get { return _Links.Count; } }

        public BarItemLink this[int index] { get { return _Links[index]; } }

        public BarItemLink Add(BarItem item)
        {
            return Add(item, false);
        }

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            BarItemLink link = new BarItemLink(item, _Holder, beginGroup);
            _Links.Add(link);
            item.AddLink(link);
            if (_Holder != null)
                _Holder.OnLinksChanged();
            return link;
        }

        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
            {
                BarItemLink link = new BarItemLink(item, _Holder, false);
                _Links.Add(link);
                item.AddLink(link);
            }
            if (_Holder != null)
                _Holder.OnLinksChanged();
        }

        public void Remove(BarItemLink link)
        {
            if (!_Links.Remove(link))
                return;
            link.Item.RemoveLink(link);
            link.Detach();
            if (_Holder != null)
                _Holder.OnLinksChanged();
        }

        public void Clear()
        {
            foreach (BarItemLink link in _Links)
            {
                link.Item.RemoveLink(link);
                link.Detach();
            }
            _Links.Clear();
            if (_Holder != null)
                _Holder.OnLinksChanged();
        }

        public IEnumerator<BarItemLink> GetEnumerator()
        {
            return _Links.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Links.GetEnumerator();
        }
    }

    /// <summary>
    /// A link as the designer describes it: the item and whether a separator comes before it.
    /// </summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
    }

    /// <summary>
    /// The designer's list of links; each entry added becomes a link of the owner at once.
    /// </summary>
    public class LinksInfo : IEnumerable<LinkPersistInfo>, IEnumerable
    {
        private readonly List<LinkPersistInfo> _Infos = new List<LinkPersistInfo>();
        private readonly BarItemLinkCollection _Links;

        internal LinksInfo(BarItemLinkCollection links)
        {
            _Links = links;
        }

        public int Count { get { return _Infos.Count; } }

        public LinkPersistInfo this[int index] { get { return _Infos[index]; } }

        public int Add(LinkPersistInfo info)
        {
            if (info == null || info.Item == null)
                return -1;
            _Infos.Add(info);
            _Links.Add(info.Item, info.BeginGroup);
            return _Infos.Count - 1;
        }

        public void AddRange(LinkPersistInfo[] infos)
        {
            if (infos == null)
                return;
            foreach (LinkPersistInfo info in infos)
                Add(info);
        }

        public void Clear()
        {
            _Infos.Clear();
            _Links.Clear();
        }

        public IEnumerator<LinkPersistInfo> GetEnumerator()
        {
            return _Infos.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Infos.GetEnumerator();
        }
    }

    /// <summary>
    /// The items of a bar manager (or ribbon).
    /// </summary>
    public class BarItems : IEnumerable<BarItem>, IEnumerable
    {
        private readonly List<BarItem> _Items = new List<BarItem>();
        private readonly BarManager _Manager;

        public BarItems(BarManager manager)
        {
            _Manager = manager;
        }

        public int Count { get { return _Items.Count; } }

        public BarItem this[int index] { get { return _Items[index]; } }

        public BarItem this[string name]
        {
            get { return _Items.Find(i => i.Name == name); }
        }

        public int Add(BarItem item)
        {
            if (item == null)
                return -1;
            if (!_Items.Contains(item))
            {
                _Items.Add(item);
                if (_Manager != null)
                    item.Manager = _Manager;
            }
            return _Items.IndexOf(item);
        }

        public void AddRange(BarItem[] items)
        {
            if (items == null)
                return;
            foreach (BarItem item in items)
                Add(item);
        }

        public void Remove(BarItem item)
        {
            _Items.Remove(item);
        }

        public bool Contains(BarItem item)
        {
            return _Items.Contains(item);
        }

        public BarItem FindById(int id)
        {
            return _Items.Find(i => i.Id == id);
        }

        public IEnumerator<BarItem> GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Items.GetEnumerator();
        }
    }
}
