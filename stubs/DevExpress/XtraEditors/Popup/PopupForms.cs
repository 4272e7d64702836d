// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The drop-down parts of the popup editors: a ListView of data source rows, a
// ListBox of items and a MonthCalendar, each a System.Windows.Forms control hosted in a
// ToolStripDropDown.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>
    /// The content of a drop-down: it knows its owner editor and the value chosen in it.
    /// </summary>
    public abstract class PopupBaseForm : UserControl
    {
        protected PopupBaseForm(PopupBaseEdit ownerEdit)
        {
            OwnerEdit = ownerEdit;
            BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Font = ownerEdit.Font;
        }

        public PopupBaseEdit OwnerEdit { get; private set; }

        /// <summary>
        /// The value chosen in the drop-down.
        /// </summary>
        public abstract object ResultValue { get; }

        /// <summary>
        /// The size to open with, from the editor's width and the popup settings.
        /// </summary>
        public virtual Size CalcSize(int editorWidth, int popupWidth, Size popupFormSize)
        {
            int width = popupWidth > 0 ? Math.Max(popupWidth, editorWidth) : editorWidth;
            if (!popupFormSize.IsEmpty)
                return new Size(Math.Max(width, popupFormSize.Width), popupFormSize.Height);
            return new Size(width, CalcHeight());
        }

        protected virtual int CalcHeight()
        {
            return 150;
        }

        protected void Accept()
        {
            OwnerEdit.ClosePopup(true);
        }

        protected void Cancel()
        {
            OwnerEdit.ClosePopup(false);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Cancel();
                return true;
            }
            if (keyData == Keys.Enter)
            {
                Accept();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }

    /// <summary>
    /// The drop-down of a lookup editor: the data source rows in a ListView, one column per
    /// LookUpColumnInfo (or the display member when there are none).
    /// </summary>
    public class PopupLookUpEditForm : PopupBaseForm
    {
        private readonly ListView _List;
        private readonly RepositoryItemLookUpEdit _Properties;

        public PopupLookUpEditForm(LookUpEdit ownerEdit) : base(ownerEdit)
        {
            _Properties = ownerEdit.Properties;
            _List = new ListView();
            _List.View = View.Details;
            _List.FullRowSelect = true;
            _List.HideSelection = false;
            _List.MultiSelect = false;
            _List.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _List.HeaderStyle = _Properties.ShowHeader ? ColumnHeaderStyle.Nonclickable : ColumnHeaderStyle.None;
            _List.Dock = DockStyle.Fill;
            _List.MouseClick += delegate { Accept(); };
            Controls.Add(_List);
            Fill(ownerEdit.EditValue);
        }

        private void Fill(object currentValue)
        {
            _List.BeginUpdate();
            LookUpColumnInfoCollection columns = _Properties.Columns;
            bool ownColumns = columns.VisibleCount > 0;
            if (ownColumns)
            {
                foreach (LookUpColumnInfo column in columns)
                {
                    if (column.Visible)
                        _List.Columns.Add(column.GetCaption(), column.Width > 0 ? column.Width : -2);
                }
            }
            else
            {
                _List.Columns.Add(_Properties.DisplayMember, -2);
            }
            IList rows = _Properties.GetList();
            int selected = _Properties.GetIndexByKeyValue(currentValue);
            if (rows != null)
            {
                for (int i = 0; i < rows.Count; i++)
                {
                    object row = rows[i];
                    ListViewItem item = null;
                    if (ownColumns)
                    {
                        foreach (LookUpColumnInfo column in columns)
                        {
                            if (!column.Visible)
                                continue;
                            string text = FormatCell(_Properties.GetRowValue(row, column.FieldName), column.FormatString);
                            if (item == null)
                                item = new ListViewItem(text);
                            else
                                item.SubItems.Add(text);
                        }
                    }
                    else
                    {
                        item = new ListViewItem(_Properties.GetRowDisplayText(row));
                    }
                    item.Tag = i;
                    _List.Items.Add(item);
                }
            }
            if (selected >= 0 && selected < _List.Items.Count)
            {
                _List.Items[selected].Selected = true;
                _List.Items[selected].Focused = true;
                _List.EnsureVisible(selected);
            }
            FitColumns();
            _List.EndUpdate();
        }

        private void FitColumns()
        {
            int fixedWidth = 0;
            int free = 0;
            foreach (ColumnHeader header in _List.Columns)
            {
                if (header.Width > 0)
                    fixedWidth += header.Width;
                else
                    free++;
            }
            if (free == 0)
                return;
            int share = Math.Max(40, (Width - fixedWidth - SystemInformation.VerticalScrollBarWidth - 4) / free);
            foreach (ColumnHeader header in _List.Columns)
            {
                if (header.Width <= 0)
                    header.Width = share;
            }
        }

        private static string FormatCell(object value, string format)
        {
            if (value == null)
                return string.Empty;
            IFormattable formattable = value as IFormattable;
            if (formattable != null && !string.IsNullOrEmpty(format))
                return formattable.ToString(format, CultureInfo.CurrentCulture);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        protected override int CalcHeight()
        {
            int rows = Math.Min(Math.Max(1, _List.Items.Count), _Properties.DropDownRows);
            int rowHeight = Font.Height + 5;
            int header = _Properties.ShowHeader ? Font.Height + 8 : 0;
            return rows * rowHeight + header + 6;
        }

        public override object ResultValue
        {
            get
            {
                if (_List.SelectedItems.Count == 0)
                    return OwnerEdit.EditValue;
                object row = _Properties.GetRowByIndex((int)_List.SelectedItems[0].Tag);
                return _Properties.GetKeyValue(row);
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _List.Focus();
        }
    }

    /// <summary>
    /// The drop-down of a combo box editor: its items in a ListBox.
    /// </summary>
    public class PopupListBoxForm : PopupBaseForm
    {
        private readonly ListBox _List;
        private readonly RepositoryItemComboBox _Properties;

        public PopupListBoxForm(ComboBoxEdit ownerEdit) : base(ownerEdit)
        {
            _Properties = ownerEdit.Properties;
            _List = new ListBox();
            _List.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _List.IntegralHeight = false;
            _List.Dock = DockStyle.Fill;
            foreach (object item in _Properties.Items)
                _List.Items.Add(item ?? string.Empty);
            _List.SelectedIndex = ownerEdit.SelectedIndex;
            _List.MouseClick += delegate { Accept(); };
            Controls.Add(_List);
        }

        protected override int CalcHeight()
        {
            int rows = Math.Min(Math.Max(1, _List.Items.Count), _Properties.DropDownRows);
            return rows * _List.ItemHeight + 4;
        }

        public override object ResultValue
        {
            get { return _List.SelectedIndex < 0 ? OwnerEdit.EditValue : _Properties.Items[_List.SelectedIndex]; }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _List.Focus();
        }
    }

    /// <summary>
    /// The drop-down of a date editor: a MonthCalendar with Today and Clear buttons.
    /// </summary>
    public class PopupDateEditForm : PopupBaseForm
    {
        private readonly MonthCalendar _Calendar;
        private object _Result;

        public PopupDateEditForm(DateEdit ownerEdit) : base(ownerEdit)
        {
            _Result = ownerEdit.EditValue;
            _Calendar = new MonthCalendar();
            _Calendar.MaxSelectionCount = 1;
            RepositoryItemDateEdit properties = ownerEdit.Properties;
            if (properties.MinValue > DateTime.MinValue)
                _Calendar.MinDate = properties.MinValue;
            if (properties.MaxValue > DateTime.MinValue && properties.MaxValue > properties.MinValue)
                _Calendar.MaxDate = properties.MaxValue;
            if (ownerEdit.EditValue is DateTime)
                _Calendar.SetDate((DateTime)ownerEdit.EditValue);
            _Calendar.Location = new Point(0, 0);
            _Calendar.DateSelected += delegate(object sender, DateRangeEventArgs e)
            {
                _Result = CombineWithTime(e.Start);
                Accept();
            };
            Controls.Add(_Calendar);

            Button today = new Button();
            today.Text = "Today";
            today.FlatStyle = FlatStyle.System;
            today.Click += delegate
            {
                _Result = CombineWithTime(DateTime.Today);
                Accept();
            };
            Button clear = new Button();
            clear.Text = "Clear";
            clear.FlatStyle = FlatStyle.System;
            clear.Click += delegate
            {
                _Result = null;
                Accept();
            };
            Size calendarSize = _Calendar.Size;
            today.SetBounds(4, calendarSize.Height + 4, 70, 23);
            clear.SetBounds(calendarSize.Width - 74, calendarSize.Height + 4, 70, 23);
            Controls.Add(today);
            Controls.Add(clear);
        }

        private DateTime CombineWithTime(DateTime date)
        {
            object old = OwnerEdit.EditValue;
            if (old is DateTime)
                return date.Date + ((DateTime)old).TimeOfDay;
            return date.Date;
        }

        public override Size CalcSize(int editorWidth, int popupWidth, Size popupFormSize)
        {
            Size calendarSize = _Calendar.Size;
            return new Size(calendarSize.Width + 2, calendarSize.Height + 33);
        }

        public override object ResultValue
        {
            get { return _Result; }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _Calendar.Focus();
        }
    }
}
