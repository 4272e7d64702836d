// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Settings of the lookup and combo box editors. The data source is read through
// System.Windows.Forms.ListBindingHelper, so lists, DataTables, DataViews and BindingSources work.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Settings of an editor that picks one row of a data source: the edit value is the row's
    /// ValueMember field (or the row itself), the text is its DisplayMember field.
    /// </summary>
    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        private object _DataSource;
        private string _DisplayMember = string.Empty;
        private string _ValueMember = string.Empty;
        private IBindingList _BindingList;

        public override string EditorTypeName
        {
            get { return "LookUpEdit"; }
        }

        public object DataSource
        {
            get { return _DataSource; }
            set
            {
                if (_BindingList != null)
                    _BindingList.ListChanged -= OnListChanged;
                _DataSource = value;
                _BindingList = GetList() as IBindingList;
                if (_BindingList != null)
                    _BindingList.ListChanged += OnListChanged;
                OnPropertiesChanged();
            }
        }

        public string DisplayMember
        {
            get { return _DisplayMember; }
            set { _DisplayMember = value ?? string.Empty; OnPropertiesChanged(); }
        }

        public string ValueMember
        {
            get { return _ValueMember; }
            set { _ValueMember = value ?? string.Empty; OnPropertiesChanged(); }
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            OnPropertiesChanged();
        }

        /// <summary>
        /// The rows of the data source as a list (a DataTable gives its default view).
        /// </summary>
        public IList GetList()
        {
            if (_DataSource == null)
                return null;
            return ListBindingHelper.GetList(_DataSource) as IList;
        }

        public int RowCount
        {
            get
            {
                IList list = GetList();
                return list == null ? 0 : list.Count;
            }
        }

        public object GetRowByIndex(int index)
        {
            IList list = GetList();
            if (list == null || index < 0 || index >= list.Count)
                return null;
            return list[index];
        }

        /// <summary>
        /// A field of a row read through its property descriptor; an empty name gives the row.
        /// </summary>
        public object GetRowValue(object row, string fieldName)
        {
            if (row == null)
                return null;
            if (string.IsNullOrEmpty(fieldName))
                return row;
            PropertyDescriptor property = FindProperty(fieldName);
            if (property == null)
            {
                property = TypeDescriptor.GetProperties(row).Find(fieldName, true);
                if (property == null)
                    return null;
            }
            object value = property.GetValue(row);
            return value is DBNull ? null : value;
        }

        private PropertyDescriptor FindProperty(string fieldName)
        {
            IList list = GetList();
            if (list == null)
                return null;
            PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(list);
            return properties == null ? null : properties.Find(fieldName, true);
        }

        /// <summary>
        /// The edit value a row stands for.
        /// </summary>
        public object GetKeyValue(object row)
        {
            return GetRowValue(row, _ValueMember);
        }

        /// <summary>
        /// The text a row is shown with.
        /// </summary>
        public string GetRowDisplayText(object row)
        {
            object value = GetRowValue(row, _DisplayMember);
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The index of the row whose key equals the value, or -1.
        /// </summary>
        public int GetIndexByKeyValue(object keyValue)
        {
            if (keyValue == null || keyValue is DBNull)
                return -1;
            IList list = GetList();
            if (list == null)
                return -1;
            for (int i = 0; i < list.Count; i++)
            {
                if (KeysEqual(GetKeyValue(list[i]), keyValue))
                    return i;
            }
            return -1;
        }

        internal static bool KeysEqual(object a, object b)
        {
            if (a == null || b == null)
                return a == null && b == null;
            if (a.Equals(b))
                return true;
            if (FormatInfo.IsNumber(a) && FormatInfo.IsNumber(b))
            {
                try
                {
                    return Convert.ToDecimal(a, CultureInfo.InvariantCulture) == Convert.ToDecimal(b, CultureInfo.InvariantCulture);
                }
                catch (OverflowException)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// The row whose key (ValueMember) equals the value, or null.
        /// </summary>
        public object GetDataSourceRowByKeyValue(object keyValue)
        {
            int index = GetIndexByKeyValue(keyValue);
            return index < 0 ? null : GetRowByIndex(index);
        }

        public object GetDisplayValueByKeyValue(object keyValue)
        {
            object row = GetDataSourceRowByKeyValue(keyValue);
            return row == null ? null : GetRowValue(row, _DisplayMember);
        }

        /// <summary>
        /// The key of the first row shown with this text, or null.
        /// </summary>
        public object GetKeyValueByDisplayText(string displayText)
        {
            IList list = GetList();
            if (list == null)
                return null;
            foreach (object row in list)
            {
                if (string.Equals(GetRowDisplayText(row), displayText, StringComparison.CurrentCultureIgnoreCase))
                    return GetKeyValue(row);
            }
            return null;
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (editValue == null || editValue is DBNull)
                return NullText;
            object row = GetDataSourceRowByKeyValue(editValue);
            if (row == null)
                return string.Empty;
            return GetRowDisplayText(row);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _BindingList != null)
            {
                _BindingList.ListChanged -= OnListChanged;
                _BindingList = null;
            }
            base.Dispose(disposing);
        }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemLookUpEditBase source = item as RepositoryItemLookUpEditBase;
                if (source != null)
                {
                    _DisplayMember = source._DisplayMember;
                    _ValueMember = source._ValueMember;
                    DataSource = source._DataSource;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// Settings of a lookup editor with a multi-column drop-down list.
    /// </summary>
    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        private readonly LookUpColumnInfoCollection _Columns = new LookUpColumnInfoCollection();
        private SearchMode _SearchMode = SearchMode.AutoComplete;
        private int _AutoSearchColumnIndex;
        private bool _ShowHeader = true;
        private int _DropDownRows = 7;

        public RepositoryItemLookUpEdit()
        {
            _Columns.CollectionChanged += delegate { OnPropertiesChanged(); };
        }

        public override string EditorTypeName
        {
            get { return "LookUpEdit"; }
        }

        public LookUpColumnInfoCollection Columns { get { return _Columns; } }

        public SearchMode SearchMode { get { return _SearchMode; } set { _SearchMode = value; OnPropertiesChanged(); } }

        /// <summary>
        /// The column (of Columns) that typed text is matched against.
        /// </summary>
        public int AutoSearchColumnIndex { get { return _AutoSearchColumnIndex; } set { _AutoSearchColumnIndex = value; OnPropertiesChanged(); } }

        public bool ShowHeader { get { return _ShowHeader; } set { _ShowHeader = value; OnPropertiesChanged(); } }

        public int DropDownRows { get { return _DropDownRows; } set { _DropDownRows = Math.Max(1, value); OnPropertiesChanged(); } }

        /// <summary>
        /// The field typed text is matched against: the auto-search column, else the display member.
        /// </summary>
        public string GetSearchFieldName()
        {
            if (_AutoSearchColumnIndex >= 0 && _AutoSearchColumnIndex < _Columns.Count)
                return _Columns[_AutoSearchColumnIndex].FieldName;
            return DisplayMember;
        }

        /// <summary>
        /// The first row whose search field starts with the text, or -1.
        /// </summary>
        public int FindRowByPrefix(string text)
        {
            if (string.IsNullOrEmpty(text))
                return -1;
            IList list = GetList();
            if (list == null)
                return -1;
            string field = GetSearchFieldName();
            for (int i = 0; i < list.Count; i++)
            {
                object value = GetRowValue(list[i], field);
                string rowText = value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
                if (rowText.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
                    return i;
            }
            return -1;
        }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemLookUpEdit source = item as RepositoryItemLookUpEdit;
                if (source != null)
                {
                    _Columns.Assign(source._Columns);
                    _SearchMode = source._SearchMode;
                    _AutoSearchColumnIndex = source._AutoSearchColumnIndex;
                    _ShowHeader = source._ShowHeader;
                    _DropDownRows = source._DropDownRows;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// Settings of a combo box editor: a list of items, with free text allowed unless the text part
    /// is disabled.
    /// </summary>
    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        private readonly ComboBoxItemCollection _Items = new ComboBoxItemCollection();
        private bool _AutoComplete = true;
        private int _DropDownRows = 7;

        public RepositoryItemComboBox()
        {
            _Items.CollectionChanged += delegate { OnPropertiesChanged(); };
        }

        public override string EditorTypeName
        {
            get { return "ComboBoxEdit"; }
        }

        public ComboBoxItemCollection Items { get { return _Items; } }

        public bool AutoComplete { get { return _AutoComplete; } set { _AutoComplete = value; OnPropertiesChanged(); } }

        public int DropDownRows { get { return _DropDownRows; } set { _DropDownRows = Math.Max(1, value); OnPropertiesChanged(); } }

        /// <summary>
        /// The first item whose text starts with the given text, or -1.
        /// </summary>
        public int FindItemByPrefix(string text)
        {
            if (string.IsNullOrEmpty(text))
                return -1;
            for (int i = 0; i < _Items.Count; i++)
            {
                string itemText = Convert.ToString(_Items[i], CultureInfo.CurrentCulture) ?? string.Empty;
                if (itemText.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
                    return i;
            }
            return -1;
        }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemComboBox source = item as RepositoryItemComboBox;
                if (source != null)
                {
                    _Items.Assign(source._Items);
                    _AutoComplete = source._AutoComplete;
                    _DropDownRows = source._DropDownRows;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// A combo box that remembers the texts entered (most recently used first).
    /// </summary>
    public class RepositoryItemMRUEdit : RepositoryItemComboBox
    {
        private int _MaxItemCount = 10;

        public override string EditorTypeName
        {
            get { return "MRUEdit"; }
        }

        public int MaxItemCount { get { return _MaxItemCount; } set { _MaxItemCount = Math.Max(1, value); } }

        /// <summary>
        /// Moves (or adds) the text to the top of the list.
        /// </summary>
        public void AddToMRU(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            Items.BeginUpdate();
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                if (string.Equals(Convert.ToString(Items[i]), text, StringComparison.CurrentCulture))
                    Items.RemoveAt(i);
            }
            Items.Insert(0, text);
            while (Items.Count > _MaxItemCount)
                Items.RemoveAt(Items.Count - 1);
            Items.EndUpdate();
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            RepositoryItemMRUEdit source = item as RepositoryItemMRUEdit;
            if (source != null)
                _MaxItemCount = source._MaxItemCount;
        }
    }
}
