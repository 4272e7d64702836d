// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Item lists of the lookup, combo box and radio group editors, shown by
// System.Windows.Forms list and radio button controls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Base of the editor item lists: a list that reports every change.
    /// </summary>
    public class EditorItemCollection<T> : IEnumerable<T>, IEnumerable
    {
        private readonly List<T> _Items = new List<T>();
        private int _LockCount;

        public event EventHandler CollectionChanged;

        public int Count { get { return _Items.Count; } }

        public T this[int index]
        {
            get { return _Items[index]; }
            set { _Items[index] = value; OnCollectionChanged(); }
        }

        public virtual int Add(T item)
        {
            _Items.Add(item);
            OnCollectionChanged();
            return _Items.Count - 1;
        }

        public void AddRange(T[] items)
        {
            if (items == null)
                return;
            _Items.AddRange(items);
            OnCollectionChanged();
        }

        public void Insert(int index, T item)
        {
            _Items.Insert(index, item);
            OnCollectionChanged();
        }

        public void Remove(T item)
        {
            if (_Items.Remove(item))
                OnCollectionChanged();
        }

        public void RemoveAt(int index)
        {
            _Items.RemoveAt(index);
            OnCollectionChanged();
        }

        public void Clear()
        {
            _Items.Clear();
            OnCollectionChanged();
        }

        public int IndexOf(T item)
        {
            return _Items.IndexOf(item);
        }

        public bool Contains(T item)
        {
            return _Items.Contains(item);
        }

        public void BeginUpdate()
        {
            _LockCount++;
        }

        public void EndUpdate()
        {
            if (_LockCount > 0 && --_LockCount == 0)
                OnCollectionChanged();
        }

        public void Assign(EditorItemCollection<T> source)
        {
            _Items.Clear();
            _Items.AddRange(source._Items);
            OnCollectionChanged();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        protected void OnCollectionChanged()
        {
            if (_LockCount > 0)
                return;
            EventHandler handler = CollectionChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The items of a combo box editor (any objects; their ToString is shown).
    /// </summary>
    public class ComboBoxItemCollection : EditorItemCollection<object>
    {
    }

    /// <summary>
    /// One option of a radio group: the value it stands for and the text shown.
    /// </summary>
    public class RadioGroupItem
    {
        private string _Description = string.Empty;

        public RadioGroupItem()
        {
            Enabled = true;
        }

        public RadioGroupItem(object value, string description) : this()
        {
            Value = value;
            Description = description;
        }

        /// <summary>
        /// Raised when the description changes, so that the radio group shows the new text.
        /// </summary>
        internal event EventHandler Changed;

        public object Value { get; set; }
        public bool Enabled { get; set; }

        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value ?? string.Empty;
                if (Changed != null)
                    Changed(this, EventArgs.Empty);
            }
        }

        public override string ToString()
        {
            return _Description;
        }
    }

    public class RadioGroupItemCollection : EditorItemCollection<RadioGroupItem>
    {
        /// <summary>
        /// The index of the first item whose value equals the given value, or -1.
        /// </summary>
        public int GetItemIndexByValue(object value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (Equals(this[i].Value, value))
                    return i;
            }
            return -1;
        }
    }

    /// <summary>
    /// One column of a lookup editor's drop-down list.
    /// </summary>
    public class LookUpColumnInfo
    {
        private string _FieldName = string.Empty;
        private string _Caption = string.Empty;

        public LookUpColumnInfo()
        {
            Visible = true;
        }

        public LookUpColumnInfo(string fieldName) : this()
        {
            FieldName = fieldName;
        }

        public LookUpColumnInfo(string fieldName, int width) : this(fieldName)
        {
            Width = width;
        }

        public LookUpColumnInfo(string fieldName, string caption) : this(fieldName)
        {
            Caption = caption;
        }

        public LookUpColumnInfo(string fieldName, string caption, int width) : this(fieldName, caption)
        {
            Width = width;
        }

        public string FieldName
        {
            get { return _FieldName; }
            set { _FieldName = value ?? string.Empty; }
        }

        /// <summary>
        /// The header text; the field name when empty.
        /// </summary>
        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value ?? string.Empty; }
        }

        /// <summary>
        /// Width in pixels; 0 shares the free width.
        /// </summary>
        public int Width { get; set; }
        public bool Visible { get; set; }
        public string FormatString { get; set; }

        public string GetCaption()
        {
            return string.IsNullOrEmpty(_Caption) ? _FieldName : _Caption;
        }
    }

    public class LookUpColumnInfoCollection : EditorItemCollection<LookUpColumnInfo>
    {
        public LookUpColumnInfo this[string fieldName]
        {
            get
            {
                foreach (LookUpColumnInfo column in this)
                {
                    if (column.FieldName == fieldName)
                        return column;
                }
                return null;
            }
        }

        public int VisibleCount
        {
            get
            {
                int count = 0;
                foreach (LookUpColumnInfo column in this)
                {
                    if (column.Visible)
                        count++;
                }
                return count;
            }
        }
    }
}
