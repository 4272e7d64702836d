namespace SyvaRex.Client.Controls.Core.Core.Controls.NavigationBar
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A group of the navigation bar: a caption that folds the group open and shut, and under it
    /// one row per item with its icon and text. Clicking an enabled item raises ItemClick;
    /// folding raises SizeChanging before the height changes.
    /// </summary>
    public class NavigationGroupBox : Control
    {
        private readonly List<NavigationItem> _Items = new List<NavigationItem>();
        private bool _Expanded = true;

        public event ItemClickEventHandler ItemClick;
        public event SizeChangingHandler SizeChanging;

        public NavigationGroupBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint |
                     ControlStyles.AllPaintingInWmPaint, true);
            BackColor = SystemColors.Window;
            UpdateHeight();
        }

        public IList<NavigationItem> Items
        {
            get { return _Items; }
        }

        public void AddItem(NavigationItem item)
        {
            _Items.Add(item);
            item.EnableChanged += OnItemEnableChanged;
            UpdateHeight();
            Invalidate();
        }

        public bool Expanded
        {
            get { return _Expanded; }
            set
            {
                if (_Expanded == value)
                {
                    return;
                }
                if (SizeChanging != null)
                {
                    SizeChanging(this, EventArgs.Empty);
                }
                _Expanded = value;
                UpdateHeight();
                Invalidate();
            }
        }

        private void OnItemEnableChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void UpdateHeight()
        {
            int itemRow = Consts.ItemIconSize + Consts.ItemOffset;
            Height = _Expanded && _Items.Count > 0
                         ? Consts.FirstItemOffset + _Items.Count * itemRow - Consts.ItemOffset + Consts.CaptionOffset
                         : Consts.CaptionHeight;
        }

        private Rectangle CaptionBounds
        {
            get { return new Rectangle(0, 0, Width, Consts.CaptionHeight); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            g.FillRectangle(SystemBrushes.ControlLight, CaptionBounds);
            using (Font captionFont = new Font(Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(g, Text, captionFont,
                                      new Rectangle(Consts.CaptionOffset, 0, Width - Consts.CaptionOffset, Consts.CaptionHeight),
                                      SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }

            if (!_Expanded)
            {
                return;
            }

            int y = Consts.FirstItemOffset;
            foreach (NavigationItem item in _Items)
            {
                item.Bounds = new Rectangle(0, y, Width, Consts.ItemIconSize);
                if (item.Icon != null)
                {
                    Rectangle iconBounds = new Rectangle(Consts.ItemIconOffset, y, Consts.ItemIconSize, Consts.ItemIconSize);
                    if (item.Enabled)
                    {
                        g.DrawIcon(item.Icon, iconBounds);
                    }
                    else
                    {
                        ControlPaint.DrawImageDisabled(g, item.Icon.ToBitmap(), iconBounds.X, iconBounds.Y, BackColor);
                    }
                }
                TextRenderer.DrawText(g, item.Text, Font,
                                      new Rectangle(Consts.CaptionIndent, y, Width - Consts.CaptionIndent, Consts.ItemIconSize),
                                      item.Enabled ? SystemColors.ControlText : SystemColors.GrayText,
                                      TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                y += Consts.ItemIconSize + Consts.ItemOffset;
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (CaptionBounds.Contains(e.Location))
            {
                Expanded = !Expanded;
                return;
            }

            if (!_Expanded)
            {
                return;
            }
            foreach (NavigationItem item in _Items)
            {
                if (item.Enabled && item.Bounds.Contains(e.Location))
                {
                    if (ItemClick != null)
                    {
                        ItemClick(this, new ItemClickEventArgs(item));
                    }
                    return;
                }
            }
        }
    }
}
