// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Bars become System.Windows.Forms strips: the main menu a MenuStrip, the status bar
// a StatusStrip, other bars ToolStrips, placed in the BarDockControls at the form's edges. Item
// shortcuts are caught with an IMessageFilter while the form is active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarOptions
    {
        private readonly Bar _Bar;
        private bool _UseWholeRow;
        private bool _MultiLine;
        private bool _DrawSizeGrip;

        internal BarOptions(Bar bar)
        {
            _Bar = bar;
            AllowQuickCustomization = true;
            DrawDragBorder = true;
        }

        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get { return _UseWholeRow; } set { _UseWholeRow = value; _Bar.OnBarChanged(); } }
        public bool MultiLine { get { return _MultiLine; } set { _MultiLine = value; _Bar.OnBarChanged(); } }
        public bool DrawSizeGrip { get { return _DrawSizeGrip; } set { _DrawSizeGrip = value; _Bar.OnBarChanged(); } }
        public bool AllowRename { get; set; }
    }

    /// <summary>
    /// A toolbar, main menu or status bar; shown as a ToolStrip, MenuStrip or StatusStrip.
    /// </summary>
    public class Bar : Component, IBarLinkHolder
    {
        private string _BarName = string.Empty;
        private string _Text = string.Empty;
        private BarDockStyle _DockStyle = BarDockStyle.Top;
        private BarCanDockStyle _CanDockStyle = BarCanDockStyle.All;
        private bool _Visible = true;
        private readonly BarItemLinkCollection _ItemLinks;
        private readonly LinksInfo _LinksPersistInfo;
        private readonly BarOptions _OptionsBar;
        private BarManager _Manager;
        private ToolStrip _Strip;

        public Bar()
        {
            _ItemLinks = new BarItemLinkCollection(this);
            _LinksPersistInfo = new LinksInfo(_ItemLinks);
            _OptionsBar = new BarOptions(this);
        }

        public Bar(BarManager manager, string name) : this()
        {
            _BarName = name ?? string.Empty;
            if (manager != null)
                manager.Bars.Add(this);
        }

        public string BarName { get { return _BarName; } set { _BarName = value ?? string.Empty; } }

        public string Text
        {
            get { return _Text; }
            set
            {
                _Text = value ?? string.Empty;
                if (_Strip != null)
                    _Strip.Text = _Text;
            }
        }

        public BarDockStyle DockStyle { get { return _DockStyle; } set { _DockStyle = value; OnBarChanged(); } }
        public BarCanDockStyle CanDockStyle { get { return _CanDockStyle; } set { _CanDockStyle = value; } }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarOptions OptionsBar { get { return _OptionsBar; } }
        public LinksInfo LinksPersistInfo { get { return _LinksPersistInfo; } }
        public BarItemLinkCollection ItemLinks { get { return _ItemLinks; } }

        public bool Visible
        {
            get { return _Visible; }
            set
            {
                _Visible = value;
                if (_Strip != null)
                    _Strip.Visible = value;
                if (_Manager != null)
                    _Manager.UpdateDockControls();
            }
        }

        [Browsable(false)]
        public BarManager Manager
        {
            get { return _Manager; }
            internal set { _Manager = value; }
        }

        public bool IsMainMenu
        {
            get { return _Manager != null && _Manager.MainMenu == this; }
        }

        public bool IsStatusBar
        {
            get { return _Manager != null && _Manager.StatusBar == this; }
        }

        public BarItemLink AddItem(BarItem item)
        {
            if (_Manager != null)
                _Manager.Items.Add(item);
            return _ItemLinks.Add(item);
        }

        public void AddItems(BarItem[] items)
        {
            foreach (BarItem item in items)
                AddItem(item);
        }

        /// <summary>
        /// The strip showing the bar, once the manager has built it.
        /// </summary>
        [Browsable(false)]
        public ToolStrip Strip
        {
            get { return _Strip; }
        }

        internal ToolStrip CreateStrip()
        {
            if (_Strip != null)
                _Strip.Dispose();
            if (IsStatusBar)
            {
                StatusStrip status = new StatusStrip();
                status.SizingGrip = _OptionsBar.DrawSizeGrip;
                _Strip = status;
            }
            else if (IsMainMenu)
            {
                _Strip = new MenuStrip();
            }
            else
            {
                _Strip = new ToolStrip();
                _Strip.GripStyle = _OptionsBar.DrawDragBorder ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden;
            }
            _Strip.Tag = this;
            _Strip.Text = _Text;
            _Strip.Visible = _Visible;
            _Strip.Stretch = _OptionsBar.UseWholeRow || IsMainMenu || IsStatusBar;
            _Strip.LayoutStyle = _DockStyle == BarDockStyle.Left || _DockStyle == BarDockStyle.Right ? ToolStripLayoutStyle.VerticalStackWithOverflow
                : _OptionsBar.MultiLine ? ToolStripLayoutStyle.Flow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
            FillStrip();
            return _Strip;
        }

        private void FillStrip()
        {
            if (_Strip != null)
                BarLinkViewInfo.FillItems(_Strip.Items, _ItemLinks, IsMainMenu);
        }

        internal void OnBarChanged()
        {
            if (_Manager != null && _Strip != null)
                _Manager.RebuildBars();
        }

        bool IBarLinkHolder.IsStatusBar
        {
            get { return IsStatusBar; }
        }

        void IBarLinkHolder.OnLinksChanged()
        {
            FillStrip();
        }

        void IBarLinkHolder.Remove(BarItemLink link)
        {
            _ItemLinks.Remove(link);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _Strip != null)
            {
                _Strip.Dispose();
                _Strip = null;
            }
            base.Dispose(disposing);
        }
    }

    public class Bars : IEnumerable<Bar>, IEnumerable
    {
        private readonly List<Bar> _Bars = new List<Bar>();
        private readonly BarManager _Manager;

        internal Bars(BarManager manager)
        {
            _Manager = manager;
        }

        public int Count { get { return _Bars.Count; } }
        public Bar this[int index] { get { return _Bars[index]; } }
        public Bar this[string barName] { get { return _Bars.Find(b => b.BarName == barName); } }

        public int Add(Bar bar)
        {
            if (bar == null)
                return -1;
            if (!_Bars.Contains(bar))
            {
                _Bars.Add(bar);
                bar.Manager = _Manager;
                _Manager.RebuildBars();
            }
            return _Bars.IndexOf(bar);
        }

        public void AddRange(Bar[] bars)
        {
            if (bars == null)
                return;
            foreach (Bar bar in bars)
            {
                if (bar != null && !_Bars.Contains(bar))
                {
                    _Bars.Add(bar);
                    bar.Manager = _Manager;
                }
            }
            _Manager.RebuildBars();
        }

        public void Remove(Bar bar)
        {
            if (_Bars.Remove(bar))
                _Manager.RebuildBars();
        }

        public IEnumerator<Bar> GetEnumerator()
        {
            return _Bars.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Bars.GetEnumerator();
        }
    }

    /// <summary>
    /// An edge area of the form (a docked control) that holds the bars docked on that side.
    /// </summary>
    public class BarDockControl : Control
    {
        public BarDockControl()
        {
            TabStop = false;
        }

        /// <summary>
        /// The bar manager this dock control belongs to.
        /// </summary>
        [Browsable(false)]
        public BarManager Manager { get; internal set; }

        internal void SetStrips(IList<ToolStrip> strips)
        {
            SuspendLayout();
            List<Control> old = new List<Control>();
            foreach (Control control in Controls)
                old.Add(control);
            foreach (Control control in old)
            {
                if (!strips.Contains(control as ToolStrip))
                    Controls.Remove(control);
            }
            bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
            // The first strip is docked first, so it sits at the outer edge (the main menu on top).
            for (int i = 0; i < strips.Count; i++)
            {
                ToolStrip strip = strips[i];
                strip.Dock = vertical ? DockStyle.Left : DockStyle.Top;
                if (strip.Parent != this)
                    Controls.Add(strip);
                strip.BringToFront();
            }
            ResumeLayout(true);
            FitToStrips();
        }

        internal void FitToStrips()
        {
            bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
            int size = 0;
            foreach (Control control in Controls)
            {
                if (control.Visible)
                    size += vertical ? control.Width : control.Height;
            }
            if (vertical)
                Width = size;
            else
                Height = size;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.SizeChanged += delegate { FitToStrips(); };
            e.Control.VisibleChanged += delegate { FitToStrips(); };
        }
    }

    public class BarDockControls : IEnumerable<BarDockControl>, IEnumerable
    {
        private readonly List<BarDockControl> _Controls = new List<BarDockControl>();
        private readonly BarManager _Manager;

        internal BarDockControls(BarManager manager)
        {
            _Manager = manager;
        }

        public int Count { get { return _Controls.Count; } }
        public BarDockControl this[int index] { get { return _Controls[index]; } }

        public int Add(BarDockControl control)
        {
            if (control == null)
                return -1;
            if (!_Controls.Contains(control))
            {
                _Controls.Add(control);
                control.Manager = _Manager;
            }
            return _Controls.IndexOf(control);
        }

        public void AddRange(BarDockControl[] controls)
        {
            if (controls == null)
                return;
            foreach (BarDockControl control in controls)
                Add(control);
        }

        /// <summary>
        /// The dock control on a side of the form, or null.
        /// </summary>
        public BarDockControl this[DockStyle side]
        {
            get { return _Controls.Find(c => c.Dock == side); }
        }

        public IEnumerator<BarDockControl> GetEnumerator()
        {
            return _Controls.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Controls.GetEnumerator();
        }
    }

    /// <summary>
    /// Shared look-and-feel settings of bars and docking (recorded only).
    /// </summary>
    public class BarAndDockingController : Component, ISupportInitialize
    {
        private readonly UserLookAndFeel _LookAndFeel = new UserLookAndFeel();

        public BarAndDockingController()
        {
        }

        public BarAndDockingController(IContainer container) : this()
        {
            if (container != null)
                container.Add(this);
        }

        public UserLookAndFeel LookAndFeel { get { return _LookAndFeel; } }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// Keeps the bars and items of a form and shows the bars as strips at its edges.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        private readonly Bars _Bars;
        private readonly BarItems _Items;
        private readonly BarDockControls _DockControls;
        private readonly RepositoryItemCollection _RepositoryItems = new RepositoryItemCollection();
        private Control _Form;
        private Bar _StatusBar;
        private Bar _MainMenu;
        private int _InitLock;
        private bool _Built;
        private ShortcutFilter _ShortcutFilter;

        public event ItemClickEventHandler ItemClick;

        public BarManager()
        {
            _Bars = new Bars(this);
            _Items = new BarItems(this);
            _DockControls = new BarDockControls(this);
        }

        public BarManager(IContainer container) : this()
        {
            if (container != null)
                container.Add(this);
        }

        public Bars Bars { get { return _Bars; } }
        public BarItems Items { get { return _Items; } }
        public BarDockControls DockControls { get { return _DockControls; } }
        public RepositoryItemCollection RepositoryItems { get { return _RepositoryItems; } }
        public int MaxItemId { get; set; }
        public BarAndDockingController Controller { get; set; }
        public DockManager DockManager { get; set; }
        public object Images { get; set; }
        public bool AllowCustomization { get; set; }
        public bool AllowQuickCustomization { get; set; }

        /// <summary>
        /// The form (or user control) whose edges hold the bars.
        /// </summary>
        public Control Form
        {
            get { return _Form; }
            set
            {
                if (_Form == value)
                    return;
                _Form = value;
                if (_InitLock == 0)
                    RebuildBars();
            }
        }

        public Bar StatusBar
        {
            get { return _StatusBar; }
            set { _StatusBar = value; RebuildBars(); }
        }

        public Bar MainMenu
        {
            get { return _MainMenu; }
            set { _MainMenu = value; RebuildBars(); }
        }

        internal void RaiseItemClick(ItemClickEventArgs e)
        {
            ItemClickEventHandler handler = ItemClick;
            if (handler != null)
                handler(this, e);
        }

        public void ForceInitialize()
        {
            _Built = false;
            RebuildBars();
        }

        /// <summary>
        /// Builds the strips of all bars and puts them in the dock controls.
        /// </summary>
        internal void RebuildBars()
        {
            if (_InitLock > 0 || _Form == null)
                return;
            Dictionary<DockStyle, List<ToolStrip>> bySide = new Dictionary<DockStyle, List<ToolStrip>>();
            foreach (Bar bar in _Bars)
            {
                DockStyle side = SideOf(bar);
                if (!bySide.ContainsKey(side))
                    bySide[side] = new List<ToolStrip>();
                bySide[side].Add(bar.CreateStrip());
            }
            foreach (KeyValuePair<DockStyle, List<ToolStrip>> pair in bySide)
            {
                List<ToolStrip> strips = pair.Value;
                if (pair.Key == DockStyle.Top)
                    strips.Sort((a, b) => (((Bar)b.Tag).IsMainMenu ? 1 : 0).CompareTo(((Bar)a.Tag).IsMainMenu ? 1 : 0));
                EnsureDockControl(pair.Key).SetStrips(strips);
            }
            foreach (BarDockControl control in _DockControls)
            {
                if (!bySide.ContainsKey(control.Dock))
                    control.SetStrips(new List<ToolStrip>());
            }
            _Built = true;
            InstallShortcutFilter();
        }

        internal void UpdateDockControls()
        {
            foreach (BarDockControl control in _DockControls)
                control.FitToStrips();
        }

        private static DockStyle SideOf(Bar bar)
        {
            switch (bar.DockStyle)
            {
                case BarDockStyle.Bottom: return DockStyle.Bottom;
                case BarDockStyle.Left: return DockStyle.Left;
                case BarDockStyle.Right: return DockStyle.Right;
                default: return DockStyle.Top;
            }
        }

        private BarDockControl EnsureDockControl(DockStyle side)
        {
            BarDockControl control = _DockControls[side];
            if (control == null)
            {
                control = new BarDockControl();
                control.Dock = side;
                _DockControls.Add(control);
            }
            if (control.Parent == null && _Form != null)
                _Form.Controls.Add(control);
            return control;
        }

        private void InstallShortcutFilter()
        {
            if (_ShortcutFilter != null)
                return;
            _ShortcutFilter = new ShortcutFilter(this);
            Application.AddMessageFilter(_ShortcutFilter);
        }

        /// <summary>
        /// Runs the item whose shortcut is the key, when the manager's form is the active one.
        /// </summary>
        internal bool ProcessShortcut(Keys keyData)
        {
            Form form = _Form == null ? null : _Form.FindForm();
            Form active = System.Windows.Forms.Form.ActiveForm;
            if (form == null || active == null || !(active == form || active == form.ActiveMdiChild || active.MdiParent == form || active == form.MdiParent))
                return false;
            foreach (BarItem item in _Items)
            {
                if (item.ItemShortcut.IsExist && item.ItemShortcut.Key == keyData && item.Enabled && item.IsVisible)
                {
                    item.PerformClick();
                    return true;
                }
            }
            return false;
        }

        private class ShortcutFilter : IMessageFilter
        {
            private const int WM_KEYDOWN = 0x100;
            private const int WM_SYSKEYDOWN = 0x104;
            private readonly BarManager _Manager;

            public ShortcutFilter(BarManager manager)
            {
                _Manager = manager;
            }

            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN)
                    return false;
                Keys key = (Keys)(m.WParam.ToInt64() & 0xFFFF);
                if (key == Keys.ControlKey || key == Keys.ShiftKey || key == Keys.Menu)
                    return false;
                return _Manager.ProcessShortcut(key | Control.ModifierKeys);
            }
        }

        public void BeginInit()
        {
            _InitLock++;
        }

        public void EndInit()
        {
            if (_InitLock > 0 && --_InitLock == 0)
                RebuildBars();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _ShortcutFilter != null)
            {
                Application.RemoveMessageFilter(_ShortcutFilter);
                _ShortcutFilter = null;
            }
            base.Dispose(disposing);
        }
    }
}
