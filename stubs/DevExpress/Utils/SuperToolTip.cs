// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. A SuperToolTip is shown as the text of a plain System.Windows.Forms.ToolTip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace DevExpress.Utils
{
    public abstract class ToolTipItemBase
    {
        /// <summary>
        /// The text this item adds to the tooltip.
        /// </summary>
        internal abstract string GetText();
    }

    public class BaseToolTipItem : ToolTipItemBase
    {
        private string _Text = string.Empty;
        private Image _Image;

        public string Text
        {
            get { return _Text; }
            set { _Text = value ?? string.Empty; }
        }

        public Image Image
        {
            get { return _Image; }
            set { _Image = value; }
        }

        internal override string GetText()
        {
            return _Text;
        }
    }

    public class ToolTipItem : BaseToolTipItem
    {
    }

    public class ToolTipTitleItem : BaseToolTipItem
    {
    }

    public class ToolTipSeparatorItem : ToolTipItemBase
    {
        internal override string GetText()
        {
            return string.Empty;
        }
    }

    public class ToolTipItemCollection : IEnumerable<ToolTipItemBase>
    {
        private readonly List<ToolTipItemBase> _Items = new List<ToolTipItemBase>();

        public int Count { get { return _Items.Count; } }

        public ToolTipItemBase this[int index] { get { return _Items[index]; } }

        public void Add(ToolTipItemBase item)
        {
            if (item != null)
                _Items.Add(item);
        }

        public ToolTipItem Add(string text)
        {
            ToolTipItem item = new ToolTipItem();
            item.Text = text;
            _Items.Add(item);
            return item;
        }

        public void AddSeparator()
        {
            _Items.Add(new ToolTipSeparatorItem());
        }

        public void Clear()
        {
            _Items.Clear();
        }

        public IEnumerator<ToolTipItemBase> GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Items.GetEnumerator();
        }
    }

    /// <summary>
    /// A tooltip made of several items (title, text, separators). Controls show its text, one item a
    /// line, with a System.Windows.Forms.ToolTip.
    /// </summary>
    public class SuperToolTip
    {
        private readonly ToolTipItemCollection _Items = new ToolTipItemCollection();

        public ToolTipItemCollection Items { get { return _Items; } }

        public bool IsEmpty { get { return string.IsNullOrEmpty(ToString()); } }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            foreach (ToolTipItemBase item in _Items)
            {
                string line = item.GetText();
                if (text.Length > 0)
                    text.Append(Environment.NewLine);
                text.Append(line);
            }
            return text.ToString().Trim();
        }
    }
}
