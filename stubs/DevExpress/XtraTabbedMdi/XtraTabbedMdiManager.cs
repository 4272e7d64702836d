// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Tabbed MDI: the MDI children of a form are shown maximized, one tab each in a
// System.Windows.Forms.TabControl strip at the top of the MDI area.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace DevExpress.XtraTabbedMdi
{
    public class XtraTabbedMdiManager : Component, ISupportInitialize
    {
        private Form _MdiParent;
        private TabControl _Tabs;
        private readonly Dictionary<Form, TabPage> _Pages = new Dictionary<Form, TabPage>();
        private bool _Syncing;

        public event EventHandler SelectedPageChanged;

        public XtraTabbedMdiManager()
        {
        }

        public XtraTabbedMdiManager(IContainer container) : this()
        {
            if (container != null)
                container.Add(this);
        }

        public BarAndDockingController Controller { get; set; }

        /// <summary>
        /// The MDI form whose children are shown as tabs.
        /// </summary>
        public Form MdiParent
        {
            get { return _MdiParent; }
            set
            {
                if (_MdiParent == value)
                    return;
                Detach();
                _MdiParent = value;
                Attach();
            }
        }

        /// <summary>
        /// The child form of the selected tab.
        /// </summary>
        public Form SelectedForm
        {
            get { return _Tabs == null || _Tabs.SelectedTab == null ? null : _Tabs.SelectedTab.Tag as Form; }
        }

        private void Attach()
        {
            if (_MdiParent == null)
                return;
            _Tabs = new TabControl();
            _Tabs.Dock = DockStyle.Top;
            _Tabs.Height = _Tabs.ItemSize.Height + 4;
            _Tabs.Visible = false;
            _Tabs.SelectedIndexChanged += OnTabSelected;
            _MdiParent.Controls.Add(_Tabs);
            _MdiParent.MdiChildActivate += OnMdiChildActivate;
        }

        private void Detach()
        {
            if (_MdiParent == null)
                return;
            _MdiParent.MdiChildActivate -= OnMdiChildActivate;
            if (_Tabs != null)
            {
                _MdiParent.Controls.Remove(_Tabs);
                _Tabs.Dispose();
                _Tabs = null;
            }
            _Pages.Clear();
        }

        private void OnMdiChildActivate(object sender, EventArgs e)
        {
            Form child = _MdiParent.ActiveMdiChild;
            if (child == null || _Tabs == null)
                return;
            TabPage page;
            if (!_Pages.TryGetValue(child, out page))
            {
                page = new TabPage(child.Text);
                page.Tag = child;
                _Pages[child] = page;
                _Tabs.TabPages.Add(page);
                child.TextChanged += delegate { page.Text = child.Text; };
                child.FormClosed += delegate { RemoveChild(child); };
                child.WindowState = FormWindowState.Maximized;
            }
            _Tabs.Visible = true;
            _Syncing = true;
            try
            {
                _Tabs.SelectedTab = page;
            }
            finally
            {
                _Syncing = false;
            }
            RaiseSelectedPageChanged();
        }

        private void RemoveChild(Form child)
        {
            TabPage page;
            if (_Tabs == null || !_Pages.TryGetValue(child, out page))
                return;
            _Pages.Remove(child);
            _Tabs.TabPages.Remove(page);
            page.Dispose();
            _Tabs.Visible = _Tabs.TabPages.Count > 0;
        }

        private void OnTabSelected(object sender, EventArgs e)
        {
            if (_Syncing)
                return;
            Form child = SelectedForm;
            if (child != null && !child.IsDisposed)
                child.Activate();
            RaiseSelectedPageChanged();
        }

        private void RaiseSelectedPageChanged()
        {
            EventHandler handler = SelectedPageChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Detach();
            base.Dispose(disposing);
        }
    }
}
