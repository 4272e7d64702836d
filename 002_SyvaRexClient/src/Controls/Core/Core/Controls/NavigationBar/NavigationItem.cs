namespace SyvaRex.Client.Controls.Core.Core.Controls.NavigationBar
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using SyvaRex.Server.Data.Core.Entity;

    /// <summary>
    /// One entry of a NavigationGroupBox: an icon and a text that the group box draws and
    /// reports clicks on while the item is enabled.
    /// </summary>
    public class NavigationItem
    {
        private bool _Enabled;

        public event ItemEnableChangedEventHandler EnableChanged;

        public NavigationItem(Icon icon, string name, string text, bool enabled)
        {
            Icon = icon;
            Name = name;
            Text = text;
            _Enabled = enabled;
        }

        public Icon Icon { get; set; }

        public string Name { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// The group box redraws the item when this changes.
        /// </summary>
        public bool Enabled
        {
            get { return _Enabled; }
            set
            {
                if (_Enabled == value)
                {
                    return;
                }
                _Enabled = value;
                if (EnableChanged != null)
                {
                    EnableChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Where the group box draws the item, in the group box's coordinates.
        /// </summary>
        public Rectangle Bounds { get; set; }

        /// <summary>
        /// Opens the child module of a one-to-many relation; a plain item has none.
        /// </summary>
        public virtual void ShowChildModuleForm(Control control, OneToManyContext data)
        {
        }
    }
}
