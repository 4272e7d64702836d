// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The tab control is a System.Windows.Forms.TabControl and its pages are TabPages.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }
    }

    public class XtraTabPage : TabPage
    {
        private readonly AppearanceObject _Appearance = new AppearanceObject();

        public XtraTabPage()
        {
            UseVisualStyleBackColor = true;
            _Appearance.Changed += delegate { _Appearance.ApplyTo(this); };
        }

        public XtraTabPage(string text) : this()
        {
            Text = text;
        }

        public AppearanceObject Appearance { get { return _Appearance; } }

        public bool PageEnabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage _PreviousPage;

        public event TabPageChangedEventHandler SelectedPageChanged;

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectedTab = value; }
        }

        public int SelectedTabPageIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            XtraTabPage page = SelectedTabPage;
            TabPageChangedEventHandler handler = SelectedPageChanged;
            if (handler != null)
                handler(this, new TabPageChangedEventArgs(_PreviousPage, page));
            _PreviousPage = page;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
