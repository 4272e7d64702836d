// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Dock panels are System.Windows.Forms controls docked to a side of the form, with a
// caption bar; an auto-hidden panel sits as a tab in an AutoHideContainer strip and slides out over
// the form when its tab is clicked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle
    {
        Float,
        Top,
        Bottom,
        Left,
        Right,
        Fill
    }

    public enum DockVisibility
    {
        Visible,
        Hidden,
        AutoHide
    }

    public class DockPanelOptions
    {
        public DockPanelOptions()
        {
            AllowDockBottom = true;
            AllowDockFill = true;
            AllowDockLeft = true;
            AllowDockRight = true;
            AllowDockTop = true;
            AllowFloating = true;
            FloatOnDblClick = true;
            ShowCloseButton = true;
            ShowAutoHideButton = true;
        }

        public bool AllowDockBottom { get; set; }
        public bool AllowDockFill { get; set; }
        public bool AllowDockLeft { get; set; }
        public bool AllowDockRight { get; set; }
        public bool AllowDockTop { get; set; }
        public bool AllowFloating { get; set; }
        public bool FloatOnDblClick { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowAutoHideButton { get; set; }
    }

    /// <summary>
    /// The client area of a dock panel (a Panel).
    /// </summary>
    public class ControlContainer : Panel
    {
        public ControlContainer()
        {
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The dock panel this container belongs to, or null.
        /// </summary>
        [Browsable(false)]
        public DockPanel Panel
        {
            get { return Parent as DockPanel; }
        }
    }

    /// <summary>
    /// A panel docked to a side of the form, with a caption bar (text, auto-hide pin and close
    /// button) and a ControlContainer for its contents.
    /// </summary>
    public class DockPanel : Control
    {
        private const int CaptionHeight = 20;
        private DockingStyle _Dock = DockingStyle.Left;
        private DockVisibility _Visibility = DockVisibility.Visible;
        private readonly DockPanelOptions _Options = new DockPanelOptions();
        private readonly AppearanceObject _Appearance = new AppearanceObject();
        private Size _OriginalSize = new Size(200, 200);
        private ControlContainer _ControlContainer;
        private AutoHideContainer _AutoHideContainer;

        public event EventHandler VisibilityChanged;
        public event EventHandler ClosedPanel;

        public DockPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Padding = new Padding(1, CaptionHeight + 1, 1, 1);
            _Appearance.Changed += delegate { _Appearance.ApplyTo(this); Invalidate(); };
        }

        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new DockPanelControlCollection(this);
        }

        /// <summary>
        /// Controls added to the panel go into its ControlContainer.
        /// </summary>
        private class DockPanelControlCollection : Control.ControlCollection
        {
            private readonly DockPanel _Owner;

            public DockPanelControlCollection(DockPanel owner) : base(owner)
            {
                _Owner = owner;
            }

            public override void Add(Control value)
            {
                if (value is ControlContainer || value == null)
                {
                    base.Add(value);
                    return;
                }
                _Owner.ControlContainer.Controls.Add(value);
            }
        }

        /// <summary>
        /// The area that holds the panel's controls.
        /// </summary>
        public ControlContainer ControlContainer
        {
            get
            {
                if (_ControlContainer == null)
                {
                    foreach (Control control in Controls)
                    {
                        _ControlContainer = control as ControlContainer;
                        if (_ControlContainer != null)
                            break;
                    }
                    if (_ControlContainer == null)
                    {
                        _ControlContainer = new ControlContainer();
                        Controls.Add(_ControlContainer);
                    }
                }
                return _ControlContainer;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            ControlContainer container = e.Control as ControlContainer;
            if (container != null)
            {
                _ControlContainer = container;
                container.Dock = DockStyle.Fill;
            }
        }

        public DockPanelOptions Options { get { return _Options; } }
        public AppearanceObject Appearance { get { return _Appearance; } }
        public Guid ID { get; set; }
        public Size OriginalSize { get { return _OriginalSize; } set { _OriginalSize = value; } }
        public DockingStyle SavedDock { get; set; }
        public int SavedIndex { get; set; }
        public DockManager DockManager { get; internal set; }
        public Image Image { get; set; }

        /// <summary>
        /// The side of the form the panel is docked to.
        /// </summary>
        public new DockingStyle Dock
        {
            get { return _Dock; }
            set
            {
                _Dock = value;
                if (_Visibility == DockVisibility.Visible)
                    base.Dock = ToDockStyle(value);
            }
        }

        internal static DockStyle ToDockStyle(DockingStyle style)
        {
            switch (style)
            {
                case DockingStyle.Top: return DockStyle.Top;
                case DockingStyle.Bottom: return DockStyle.Bottom;
                case DockingStyle.Left: return DockStyle.Left;
                case DockingStyle.Right: return DockStyle.Right;
                case DockingStyle.Fill: return DockStyle.Fill;
                default: return DockStyle.None;
            }
        }

        /// <summary>
        /// Shown docked, hidden, or auto-hidden as a tab at the form's edge.
        /// </summary>
        public DockVisibility Visibility
        {
            get { return _Visibility; }
            set
            {
                if (_Visibility == value)
                    return;
                DockVisibility old = _Visibility;
                _Visibility = value;
                ApplyVisibility(old);
                EventHandler handler = VisibilityChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Set while the auto-hide strip slides the panel out.
        /// </summary>
        internal bool Sliding { get; set; }

        /// <summary>
        /// An auto-hidden panel stays hidden until its tab slides it out.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (value && _Visibility == DockVisibility.AutoHide && _AutoHideContainer != null && !Sliding)
                return;
            base.SetVisibleCore(value);
        }

        internal AutoHideContainer AutoHideContainer
        {
            get { return _AutoHideContainer; }
            set { _AutoHideContainer = value; }
        }

        private void ApplyVisibility(DockVisibility old)
        {
            switch (_Visibility)
            {
                case DockVisibility.AutoHide:
                    if (_AutoHideContainer == null)
                    {
                        AutoHideContainer container = DockManager == null ? null : DockManager.GetAutoHideContainer(_Dock);
                        if (container != null)
                            container.AddPanel(this);
                    }
                    else
                    {
                        _AutoHideContainer.HideSlide(this);
                    }
                    break;
                case DockVisibility.Visible:
                    if (_AutoHideContainer != null)
                        _AutoHideContainer.RemovePanel(this);
                    Control host = DockManager != null ? DockManager.Form : Parent;
                    if (host != null && Parent != host)
                        host.Controls.Add(this);
                    base.Dock = ToDockStyle(_Dock);
                    if (_Dock == DockingStyle.Left || _Dock == DockingStyle.Right)
                        Width = _OriginalSize.Width;
                    else if (_Dock == DockingStyle.Top || _Dock == DockingStyle.Bottom)
                        Height = _OriginalSize.Height;
                    base.Visible = true;
                    break;
                default:
                    if (_AutoHideContainer != null)
                        _AutoHideContainer.HideSlide(this);
                    base.Visible = false;
                    break;
            }
            if (_AutoHideContainer != null)
                _AutoHideContainer.Invalidate();
        }

        public void Show()
        {
            if (_Visibility == DockVisibility.AutoHide && _AutoHideContainer != null)
                _AutoHideContainer.ShowSlide(this);
            else
                Visibility = DockVisibility.Visible;
        }

        public void HideSliding()
        {
            if (_AutoHideContainer != null)
                _AutoHideContainer.HideSlide(this);
        }

        public void Close()
        {
            Visibility = DockVisibility.Hidden;
            EventHandler handler = ClosedPanel;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
            if (_AutoHideContainer != null)
                _AutoHideContainer.Invalidate();
        }

        private Rectangle CloseButtonBounds
        {
            get { return new Rectangle(Width - 19, 3, 15, CaptionHeight - 5); }
        }

        private Rectangle PinButtonBounds
        {
            get { return new Rectangle(Width - (_Options.ShowCloseButton ? 36 : 19), 3, 15, CaptionHeight - 5); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle caption = new Rectangle(0, 0, Width, CaptionHeight);
            bool active = ContainsFocus;
            using (SolidBrush brush = new SolidBrush(active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption))
                e.Graphics.FillRectangle(brush, caption);
            Color textColor = active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(4, 0, Width - 44, CaptionHeight), textColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            if (_Options.ShowCloseButton)
                TextRenderer.DrawText(e.Graphics, "\u00D7", Font, CloseButtonBounds, textColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            if (_Options.ShowAutoHideButton)
                TextRenderer.DrawText(e.Graphics, _Visibility == DockVisibility.AutoHide ? "\u25CB" : "\u25CF", Font, PinButtonBounds, textColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left)
                return;
            if (_Options.ShowCloseButton && CloseButtonBounds.Contains(e.Location))
                Close();
            else if (_Options.ShowAutoHideButton && PinButtonBounds.Contains(e.Location))
                Visibility = _Visibility == DockVisibility.AutoHide ? DockVisibility.Visible : DockVisibility.AutoHide;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            Invalidate(new Rectangle(0, 0, Width, CaptionHeight));
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Invalidate(new Rectangle(0, 0, Width, CaptionHeight));
        }
    }

    /// <summary>
    /// A strip at a form edge with one tab per auto-hidden panel; clicking a tab slides the panel out
    /// over the form, and it slides back when the mouse and focus have left it.
    /// </summary>
    public class AutoHideContainer : Panel
    {
        private readonly List<DockPanel> _Panels = new List<DockPanel>();
        private readonly Timer _HideTimer = new Timer();
        private DockPanel _Shown;
        private bool _Moving;

        public AutoHideContainer()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = SystemColors.Control;
            _HideTimer.Interval = 600;
            _HideTimer.Tick += OnHideTimerTick;
        }

        /// <summary>
        /// The panels shown as tabs in this strip.
        /// </summary>
        public IList<DockPanel> Panels { get { return _Panels; } }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            DockPanel panel = e.Control as DockPanel;
            if (panel != null && !_Moving)
                TakePanel(panel);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            DockPanel panel = e.Control as DockPanel;
            if (panel != null && !_Moving && panel.Parent != null && panel.Parent != this && panel != _Shown)
                _Panels.Remove(panel);
        }

        internal void AddPanel(DockPanel panel)
        {
            if (_Panels.Contains(panel))
                return;
            _Moving = true;
            try
            {
                if (panel.Parent != this)
                    Controls.Add(panel);
            }
            finally
            {
                _Moving = false;
            }
            TakePanel(panel);
        }

        private void TakePanel(DockPanel panel)
        {
            if (!_Panels.Contains(panel))
                _Panels.Add(panel);
            panel.AutoHideContainer = this;
            panel.Visible = false;
            Invalidate();
        }

        internal void RemovePanel(DockPanel panel)
        {
            HideSlide(panel);
            _Panels.Remove(panel);
            panel.AutoHideContainer = null;
            Invalidate();
        }

        private Rectangle TabBounds(int index)
        {
            bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
            int offset = 4;
            for (int i = 0; i < index; i++)
                offset += TabLength(_Panels[i]) + 4;
            int length = TabLength(_Panels[index]);
            return vertical ? new Rectangle(1, offset, Width - 2, length) : new Rectangle(offset, 1, length, Height - 2);
        }

        private int TabLength(DockPanel panel)
        {
            return TextRenderer.MeasureText(string.IsNullOrEmpty(panel.Text) ? " " : panel.Text, Font).Width + 12;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
            for (int i = 0; i < _Panels.Count; i++)
            {
                if (_Panels[i].Visibility != DockVisibility.AutoHide)
                    continue;
                Rectangle tab = TabBounds(i);
                e.Graphics.FillRectangle(_Panels[i] == _Shown ? SystemBrushes.ControlLightLight : SystemBrushes.ControlLight, tab);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, tab.X, tab.Y, tab.Width - 1, tab.Height - 1);
                if (vertical)
                {
                    System.Drawing.Drawing2D.GraphicsState state = e.Graphics.Save();
                    e.Graphics.TranslateTransform(tab.Right - 2, tab.Y + 6);
                    e.Graphics.RotateTransform(90);
                    using (SolidBrush brush = new SolidBrush(ForeColor))
                        e.Graphics.DrawString(_Panels[i].Text, Font, brush, 0, 0);
                    e.Graphics.Restore(state);
                }
                else
                {
                    TextRenderer.DrawText(e.Graphics, _Panels[i].Text, Font, tab, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            for (int i = 0; i < _Panels.Count; i++)
            {
                if (_Panels[i].Visibility == DockVisibility.AutoHide && TabBounds(i).Contains(e.Location))
                {
                    if (_Shown == _Panels[i])
                        HideSlide(_Panels[i]);
                    else
                        ShowSlide(_Panels[i]);
                    return;
                }
            }
        }

        /// <summary>
        /// Slides a panel out over the form next to this strip.
        /// </summary>
        internal void ShowSlide(DockPanel panel)
        {
            if (_Shown != null && _Shown != panel)
                HideSlide(_Shown);
            Control host = Parent;
            if (host == null)
                return;
            _Moving = true;
            try
            {
                panel.Parent = host;
            }
            finally
            {
                _Moving = false;
            }
            Size size = panel.OriginalSize;
            Rectangle area = Bounds;
            Rectangle bounds;
            switch (Dock)
            {
                case DockStyle.Left:
                    bounds = new Rectangle(area.Right, area.Top, size.Width, area.Height);
                    break;
                case DockStyle.Top:
                    bounds = new Rectangle(area.Left, area.Bottom, area.Width, size.Height);
                    break;
                case DockStyle.Bottom:
                    bounds = new Rectangle(area.Left, area.Top - size.Height, area.Width, size.Height);
                    break;
                default:
                    bounds = new Rectangle(area.Left - size.Width, area.Top, size.Width, area.Height);
                    break;
            }
            bounds.Intersect(host.ClientRectangle);
            panel.Bounds = bounds;
            panel.Sliding = true;
            panel.Visible = true;
            panel.BringToFront();
            _Shown = panel;
            _HideTimer.Start();
            Invalidate();
        }

        internal void HideSlide(DockPanel panel)
        {
            if (_Shown != panel)
                return;
            _HideTimer.Stop();
            _Shown = null;
            panel.Sliding = false;
            panel.Visible = false;
            _Moving = true;
            try
            {
                if (panel.Visibility == DockVisibility.AutoHide && panel.Parent != this)
                    Controls.Add(panel);
            }
            finally
            {
                _Moving = false;
            }
            Invalidate();
        }

        private void OnHideTimerTick(object sender, EventArgs e)
        {
            DockPanel panel = _Shown;
            if (panel == null || panel.IsDisposed)
            {
                _HideTimer.Stop();
                return;
            }
            Point mouse = Control.MousePosition;
            bool overPanel = panel.RectangleToScreen(panel.ClientRectangle).Contains(mouse);
            bool overStrip = RectangleToScreen(ClientRectangle).Contains(mouse);
            if (!overPanel && !overStrip && !panel.ContainsFocus && Control.MouseButtons == MouseButtons.None)
                HideSlide(panel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _HideTimer.Dispose();
            base.Dispose(disposing);
        }
    }

    public class AutoHideContainerCollection : IEnumerable<AutoHideContainer>, IEnumerable
    {
        private readonly List<AutoHideContainer> _Containers = new List<AutoHideContainer>();

        public int Count { get { return _Containers.Count; } }
        public AutoHideContainer this[int index] { get { return _Containers[index]; } }

        public int Add(AutoHideContainer container)
        {
            if (container == null)
                return -1;
            if (!_Containers.Contains(container))
                _Containers.Add(container);
            return _Containers.IndexOf(container);
        }

        public void AddRange(AutoHideContainer[] containers)
        {
            if (containers == null)
                return;
            foreach (AutoHideContainer container in containers)
                Add(container);
        }

        public IEnumerator<AutoHideContainer> GetEnumerator()
        {
            return _Containers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Containers.GetEnumerator();
        }
    }

    public class DockPanelCollection : IEnumerable<DockPanel>, IEnumerable
    {
        private readonly List<DockPanel> _Panels = new List<DockPanel>();

        public int Count { get { return _Panels.Count; } }
        public DockPanel this[int index] { get { return _Panels[index]; } }

        public DockPanel this[string name]
        {
            get { return _Panels.Find(p => p.Name == name); }
        }

        internal void Add(DockPanel panel)
        {
            if (!_Panels.Contains(panel))
                _Panels.Add(panel);
        }

        internal void Remove(DockPanel panel)
        {
            _Panels.Remove(panel);
        }

        public IEnumerator<DockPanel> GetEnumerator()
        {
            return _Panels.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Panels.GetEnumerator();
        }
    }

    /// <summary>
    /// Keeps the dock panels of a form (or user control).
    /// </summary>
    public class DockManager : Component, ISupportInitialize
    {
        private ContainerControl _Form;
        private readonly StringCollection _TopZIndexControls = new StringCollection();
        private readonly AutoHideContainerCollection _AutoHideContainers = new AutoHideContainerCollection();
        private readonly DockPanelCollection _Panels = new DockPanelCollection();
        private int _InitLock;

        public DockManager()
        {
        }

        public DockManager(IContainer container) : this()
        {
            if (container != null)
                container.Add(this);
        }

        public ContainerControl Form
        {
            get { return _Form; }
            set
            {
                _Form = value;
                if (_InitLock == 0)
                    CollectPanels();
            }
        }

        /// <summary>
        /// Names of control types kept above the dock panels (recorded only).
        /// </summary>
        public StringCollection TopZIndexControls { get { return _TopZIndexControls; } }

        public AutoHideContainerCollection AutoHideContainers { get { return _AutoHideContainers; } }

        public BarAndDockingController Controller { get; set; }

        public DockPanelCollection Panels { get { return _Panels; } }

        /// <summary>
        /// Adds a new panel docked to a side of the form.
        /// </summary>
        public DockPanel AddPanel(DockingStyle dock)
        {
            DockPanel panel = new DockPanel();
            panel.DockManager = this;
            panel.ID = Guid.NewGuid();
            panel.Text = "Panel" + (_Panels.Count + 1);
            _Panels.Add(panel);
            if (_Form != null)
            {
                _Form.Controls.Add(panel);
                panel.BringToFront();
            }
            panel.Dock = dock;
            panel.Visibility = DockVisibility.Visible;
            return panel;
        }

        public void RemovePanel(DockPanel panel)
        {
            _Panels.Remove(panel);
            if (panel.AutoHideContainer != null)
                panel.AutoHideContainer.RemovePanel(panel);
            if (panel.Parent != null)
                panel.Parent.Controls.Remove(panel);
        }

        /// <summary>
        /// The auto-hide strip on a side of the form, made when there is none.
        /// </summary>
        internal AutoHideContainer GetAutoHideContainer(DockingStyle side)
        {
            DockStyle dock = DockPanel.ToDockStyle(side);
            foreach (AutoHideContainer container in _AutoHideContainers)
            {
                if (container.Dock == dock)
                    return container;
            }
            if (_Form == null || dock == DockStyle.None || dock == DockStyle.Fill)
                return null;
            AutoHideContainer created = new AutoHideContainer();
            created.Dock = dock;
            if (dock == DockStyle.Left || dock == DockStyle.Right)
                created.Width = 19;
            else
                created.Height = 19;
            _Form.Controls.Add(created);
            _AutoHideContainers.Add(created);
            return created;
        }

        private void CollectPanels()
        {
            foreach (AutoHideContainer container in _AutoHideContainers)
            {
                foreach (DockPanel panel in container.Panels)
                {
                    panel.DockManager = this;
                    _Panels.Add(panel);
                }
            }
            if (_Form == null)
                return;
            foreach (Control control in _Form.Controls)
            {
                DockPanel panel = control as DockPanel;
                if (panel != null)
                {
                    panel.DockManager = this;
                    _Panels.Add(panel);
                }
            }
        }

        public void BeginInit()
        {
            _InitLock++;
        }

        public void EndInit()
        {
            if (_InitLock > 0 && --_InitLock == 0)
                CollectPanels();
        }
    }
}
