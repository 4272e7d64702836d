// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The ribbon is drawn with System.Windows.Forms strips: a ToolStrip of page tabs above
// a ToolStrip with the selected page's groups; the ribbon status bar is a StatusStrip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>
    /// The items of a ribbon.
    /// </summary>
    public class RibbonBarItems : BarItems
    {
        public RibbonBarItems() : base(null)
        {
        }
    }

    /// <summary>
    /// A named set of item links on a ribbon page.
    /// </summary>
    public class RibbonPageGroup : Component, IBarLinkHolder
    {
        private readonly BarItemLinkCollection _ItemLinks;
        private string _Text = string.Empty;

        public RibbonPageGroup()
        {
            _ItemLinks = new BarItemLinkCollection(this);
            Visible = true;
        }

        public RibbonPageGroup(string text) : this()
        {
            _Text = text ?? string.Empty;
        }

        public string Name { get; set; }

        public string Text
        {
            get { return _Text; }
            set { _Text = value ?? string.Empty; Changed(); }
        }

        public bool Visible { get; set; }
        public BarItemLinkCollection ItemLinks { get { return _ItemLinks; } }
        internal RibbonPage Page { get; set; }

        bool IBarLinkHolder.IsStatusBar { get { return false; } }
        void IBarLinkHolder.OnLinksChanged() { Changed(); }
        void IBarLinkHolder.Remove(BarItemLink link) { _ItemLinks.Remove(link); }

        private void Changed()
        {
            if (Page != null)
                Page.Changed();
        }
    }

    public class RibbonPageGroupCollection : IEnumerable<RibbonPageGroup>, IEnumerable
    {
        private readonly List<RibbonPageGroup> _Groups = new List<RibbonPageGroup>();
        private readonly RibbonPage _Page;

        internal RibbonPageGroupCollection(RibbonPage page)
        {
            _Page = page;
        }

        public int Count { get { return _Groups.Count; } }
        public RibbonPageGroup this[int index] { get { return _Groups[index]; } }

        public int Add(RibbonPageGroup group)
        {
            _Groups.Add(group);
            group.Page = _Page;
            _Page.Changed();
            return _Groups.Count - 1;
        }

        public void AddRange(RibbonPageGroup[] groups)
        {
            foreach (RibbonPageGroup group in groups)
            {
                _Groups.Add(group);
                group.Page = _Page;
            }
            _Page.Changed();
        }

        public IEnumerator<RibbonPageGroup> GetEnumerator()
        {
            return _Groups.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Groups.GetEnumerator();
        }
    }

    /// <summary>
    /// A tab of the ribbon.
    /// </summary>
    public class RibbonPage : Component
    {
        private string _Text = string.Empty;
        private readonly RibbonPageGroupCollection _Groups;

        public RibbonPage()
        {
            _Groups = new RibbonPageGroupCollection(this);
            Visible = true;
        }

        public RibbonPage(string text) : this()
        {
            _Text = text ?? string.Empty;
        }

        public string Name { get; set; }

        public string Text
        {
            get { return _Text; }
            set { _Text = value ?? string.Empty; Changed(); }
        }

        public bool Visible { get; set; }
        public RibbonPageGroupCollection Groups { get { return _Groups; } }
        internal RibbonControl Ribbon { get; set; }

        internal void Changed()
        {
            if (Ribbon != null)
                Ribbon.RebuildStrips();
        }
    }

    public class RibbonPageCollection : IEnumerable<RibbonPage>, IEnumerable
    {
        private readonly List<RibbonPage> _Pages = new List<RibbonPage>();
        private readonly RibbonControl _Ribbon;

        internal RibbonPageCollection(RibbonControl ribbon)
        {
            _Ribbon = ribbon;
        }

        public int Count { get { return _Pages.Count; } }
        public RibbonPage this[int index] { get { return _Pages[index]; } }

        public int Add(RibbonPage page)
        {
            _Pages.Add(page);
            page.Ribbon = _Ribbon;
            _Ribbon.RebuildStrips();
            return _Pages.Count - 1;
        }

        public void AddRange(RibbonPage[] pages)
        {
            foreach (RibbonPage page in pages)
            {
                _Pages.Add(page);
                page.Ribbon = _Ribbon;
            }
            _Ribbon.RebuildStrips();
        }

        public IEnumerator<RibbonPage> GetEnumerator()
        {
            return _Pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Pages.GetEnumerator();
        }
    }

    /// <summary>
    /// The ribbon: page tabs and the selected page's command groups, docked at the top of the form.
    /// </summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        private readonly RibbonBarItems _Items = new RibbonBarItems();
        private readonly RibbonPageCollection _Pages;
        private readonly RepositoryItemCollection _RepositoryItems = new RepositoryItemCollection();
        private readonly ToolStrip _TabStrip = new ToolStrip();
        private readonly ToolStrip _PageStrip = new ToolStrip();
        private RibbonPage _SelectedPage;
        private int _InitLock;

        public event EventHandler SelectedPageChanged;
        public event ItemClickEventHandler ItemClick;

        public RibbonControl()
        {
            _Pages = new RibbonPageCollection(this);
            Dock = DockStyle.Top;
            _TabStrip.GripStyle = ToolStripGripStyle.Hidden;
            _TabStrip.Dock = DockStyle.Top;
            _PageStrip.GripStyle = ToolStripGripStyle.Hidden;
            _PageStrip.Dock = DockStyle.Top;
            _PageStrip.ImageScalingSize = new Size(24, 24);
            Controls.Add(_PageStrip);
            Controls.Add(_TabStrip);
            _TabStrip.SizeChanged += delegate { FitHeight(); };
            _PageStrip.SizeChanged += delegate { FitHeight(); };
        }

        public RibbonBarItems Items { get { return _Items; } }
        public RibbonPageCollection Pages { get { return _Pages; } }
        public RepositoryItemCollection RepositoryItems { get { return _RepositoryItems; } }
        public int MaxItemId { get; set; }
        public bool AllowMinimizeRibbon { get; set; }
        public Image ApplicationIcon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }

        public RibbonPage SelectedPage
        {
            get { return _SelectedPage; }
            set
            {
                if (_SelectedPage == value)
                    return;
                _SelectedPage = value;
                RebuildStrips();
                EventHandler handler = SelectedPageChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        internal void RaiseItemClick(ItemClickEventArgs e)
        {
            ItemClickEventHandler handler = ItemClick;
            if (handler != null)
                handler(this, e);
        }

        internal void RebuildStrips()
        {
            if (_InitLock > 0)
                return;
            _TabStrip.Items.Clear();
            foreach (RibbonPage page in _Pages)
            {
                if (!page.Visible)
                    continue;
                RibbonPage tabPage = page;
                ToolStripButton tab = new ToolStripButton(page.Text);
                tab.Checked = page == _SelectedPage;
                tab.Click += delegate { SelectedPage = tabPage; };
                _TabStrip.Items.Add(tab);
            }
            _PageStrip.Items.Clear();
            if (_SelectedPage != null)
            {
                foreach (RibbonPageGroup group in _SelectedPage.Groups)
                {
                    if (!group.Visible)
                        continue;
                    if (_PageStrip.Items.Count > 0)
                        _PageStrip.Items.Add(new ToolStripSeparator());
                    foreach (BarItemLink link in group.ItemLinks)
                    {
                        if (link.BeginGroup && _PageStrip.Items.Count > 0)
                            _PageStrip.Items.Add(new ToolStripSeparator());
                        BarLinkViewInfo viewInfo = new BarLinkViewInfo(link, false);
                        _PageStrip.Items.Add(viewInfo.ToolStripItem);
                        viewInfo.Update();
                        if (viewInfo.ToolStripItem.Image != null)
                            viewInfo.ToolStripItem.TextImageRelation = TextImageRelation.ImageAboveText;
                    }
                }
            }
            _PageStrip.Visible = _PageStrip.Items.Count > 0;
            FitHeight();
        }

        private void FitHeight()
        {
            // Visible is false while the form is not shown yet, so the page strip counts by its items.
            int height = _TabStrip.Height + (_PageStrip.Items.Count > 0 ? _PageStrip.Height : 0);
            if (Height != height)
                Height = height;
        }

        public void BeginInit()
        {
            _InitLock++;
        }

        public void EndInit()
        {
            if (_InitLock > 0 && --_InitLock == 0)
            {
                if (_SelectedPage == null && _Pages.Count > 0)
                    _SelectedPage = _Pages[0];
                RebuildStrips();
            }
        }
    }

    /// <summary>
    /// The status bar of a ribbon form: its Text and item links in a StatusStrip.
    /// </summary>
    public class RibbonStatusBar : Control, IBarLinkHolder
    {
        private readonly BarItemLinkCollection _ItemLinks;
        private readonly StatusStrip _Strip = new StatusStrip();
        private readonly ToolStripStatusLabel _TextLabel = new ToolStripStatusLabel();

        public RibbonStatusBar()
        {
            _ItemLinks = new BarItemLinkCollection(this);
            Dock = DockStyle.Bottom;
            _Strip.Dock = DockStyle.Fill;
            _Strip.SizingGrip = false;
            _TextLabel.Spring = true;
            _TextLabel.TextAlign = ContentAlignment.MiddleLeft;
            Controls.Add(_Strip);
            Height = _Strip.Height;
            Rebuild();
        }

        public BarItemLinkCollection ItemLinks { get { return _ItemLinks; } }
        public RibbonControl Ribbon { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _TextLabel.Text = Text;
        }

        private void Rebuild()
        {
            BarLinkViewInfo.FillItems(_Strip.Items, _ItemLinks, false);
            _Strip.Items.Insert(0, _TextLabel);
            _TextLabel.Text = Text;
        }

        bool IBarLinkHolder.IsStatusBar { get { return true; } }
        void IBarLinkHolder.OnLinksChanged() { Rebuild(); }
        void IBarLinkHolder.Remove(BarItemLink link) { _ItemLinks.Remove(link); }
    }

    /// <summary>
    /// A form with a ribbon and a ribbon status bar.
    /// </summary>
    public class RibbonForm : XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
    }
}
