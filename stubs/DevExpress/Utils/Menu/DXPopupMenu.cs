// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. DX menus are item lists that are shown through a System.Windows.Forms
// ContextMenuStrip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    /// <summary>
    /// One command of a popup menu.
    /// </summary>
    public class DXMenuItem
    {
        private string _Caption = string.Empty;

        public event EventHandler Click;

        public DXMenuItem()
        {
            Enabled = true;
            Visible = true;
        }

        public DXMenuItem(string caption) : this()
        {
            Caption = caption;
        }

        public DXMenuItem(string caption, EventHandler click) : this(caption)
        {
            if (click != null)
                Click += click;
        }

        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click)
        {
            Image = image;
        }

        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value ?? string.Empty; }
        }

        public Image Image { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public Shortcut Shortcut { get; set; }

        public void GenerateClickEvent()
        {
            OnClick();
        }

        protected virtual void OnClick()
        {
            EventHandler handler = Click;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Makes the ToolStripItem that shows this item.
        /// </summary>
        internal virtual ToolStripItem CreateToolStripItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem(_Caption, Image);
            item.Enabled = Enabled;
            if (Shortcut != Shortcut.None)
                item.ShortcutKeyDisplayString = new KeysConverter().ConvertToString((Keys)Shortcut);
            item.Click += delegate { OnClick(); };
            return item;
        }
    }

    /// <summary>
    /// A menu item with a check mark.
    /// </summary>
    public class DXMenuCheckItem : DXMenuItem
    {
        public event EventHandler CheckedChanged;

        public DXMenuCheckItem()
        {
        }

        public DXMenuCheckItem(string caption, bool check) : base(caption)
        {
            Checked = check;
        }

        public DXMenuCheckItem(string caption, bool check, Image image, EventHandler checkedChanged) : base(caption, null, image)
        {
            Checked = check;
            if (checkedChanged != null)
                CheckedChanged += checkedChanged;
        }

        public bool Checked { get; set; }

        protected override void OnClick()
        {
            Checked = !Checked;
            base.OnClick();
            EventHandler handler = CheckedChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        internal override ToolStripItem CreateToolStripItem()
        {
            ToolStripMenuItem item = (ToolStripMenuItem)base.CreateToolStripItem();
            item.Checked = Checked;
            return item;
        }
    }

    public class DXMenuItemCollection : IEnumerable<DXMenuItem>
    {
        private readonly List<DXMenuItem> _Items = new List<DXMenuItem>();

        public int Count { get { return _Items.Count; } }

        public DXMenuItem this[int index] { get { return _Items[index]; } }

        public DXMenuItem this[string caption]
        {
            get { return _Items.Find(i => i.Caption == caption); }
        }

        public int Add(DXMenuItem item)
        {
            _Items.Add(item);
            return _Items.Count - 1;
        }

        public void Insert(int index, DXMenuItem item)
        {
            _Items.Insert(index, item);
        }

        public void Remove(DXMenuItem item)
        {
            _Items.Remove(item);
        }

        public void RemoveAt(int index)
        {
            _Items.RemoveAt(index);
        }

        public void Clear()
        {
            _Items.Clear();
        }

        public int IndexOf(DXMenuItem item)
        {
            return _Items.IndexOf(item);
        }

        public IEnumerator<DXMenuItem> GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Items.GetEnumerator();
        }
    }

    /// <summary>
    /// A submenu: an item that holds other items.
    /// </summary>
    public class DXSubMenuItem : DXMenuItem
    {
        private readonly DXMenuItemCollection _Items = new DXMenuItemCollection();

        public DXSubMenuItem()
        {
        }

        public DXSubMenuItem(string caption) : base(caption)
        {
        }

        public DXMenuItemCollection Items { get { return _Items; } }

        internal override ToolStripItem CreateToolStripItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Caption, Image);
            item.Enabled = Enabled;
            DXPopupMenu.Fill(item.DropDownItems, _Items);
            return item;
        }
    }

    /// <summary>
    /// A popup menu. ShowPopup builds a ContextMenuStrip from the items and shows it.
    /// </summary>
    public class DXPopupMenu : DXSubMenuItem
    {
        public event EventHandler BeforePopup;
        public event EventHandler CloseUp;

        public DXPopupMenu()
        {
        }

        public DXPopupMenu(string caption) : base(caption)
        {
        }

        public void ShowPopup(Control control, Point location)
        {
            EventHandler before = BeforePopup;
            if (before != null)
                before(this, EventArgs.Empty);
            ContextMenuStrip strip = new ContextMenuStrip();
            Fill(strip.Items, Items);
            if (strip.Items.Count == 0)
            {
                strip.Dispose();
                return;
            }
            strip.Closed += delegate
            {
                EventHandler closeUp = CloseUp;
                if (closeUp != null)
                    closeUp(this, EventArgs.Empty);
                // Disposed later, after a click handler has run.
                strip.BeginInvoke(new MethodInvoker(strip.Dispose));
            };
            strip.Show(control, location);
        }

        internal static void Fill(ToolStripItemCollection target, DXMenuItemCollection items)
        {
            foreach (DXMenuItem item in items)
            {
                if (!item.Visible)
                    continue;
                if (item.BeginGroup && target.Count > 0)
                    target.Add(new ToolStripSeparator());
                target.Add(item.CreateToolStripItem());
            }
        }
    }
}
