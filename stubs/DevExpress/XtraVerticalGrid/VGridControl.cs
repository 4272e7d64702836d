// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The vertical grid is a scrolling System.Windows.Forms control that paints one line
// per row (caption on the left, value on the right); a click opens the row's repository-item editor
// as a child control over the value cell, and CloseEditor writes the edited value back.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Events
{
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(BaseRow row, int recordIndex, object value)
        {
            Row = row;
            RecordIndex = recordIndex;
            Value = value;
        }

        public BaseRow Row { get; private set; }
        public int RecordIndex { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(BaseRow row, BaseRow oldRow)
        {
            Row = row;
            OldRow = oldRow;
        }

        public BaseRow Row { get; private set; }
        public BaseRow OldRow { get; private set; }
    }
}

namespace DevExpress.XtraVerticalGrid
{
    public class VGridAppearanceCollection
    {
        internal VGridAppearanceCollection(VGridControlBase owner)
        {
            RowHeaderPanel = new AppearanceObject();
            RecordValue = new AppearanceObject();
            Category = new AppearanceObject();
            FocusedRow = new AppearanceObject();
            FocusedRecord = new AppearanceObject();
            Empty = new AppearanceObject();
            foreach (AppearanceObject appearance in new[] { RowHeaderPanel, RecordValue, Category, FocusedRow, FocusedRecord, Empty })
                appearance.Changed += delegate { owner.Invalidate(); };
        }

        public AppearanceObject RowHeaderPanel { get; private set; }
        public AppearanceObject RecordValue { get; private set; }
        public AppearanceObject Category { get; private set; }
        public AppearanceObject FocusedRow { get; private set; }
        public AppearanceObject FocusedRecord { get; private set; }
        public AppearanceObject Empty { get; private set; }
    }

    public class VGridOptionsBehavior
    {
        private readonly VGridControlBase _Owner;
        private bool _Editable = true;

        internal VGridOptionsBehavior(VGridControlBase owner)
        {
            _Owner = owner;
            ResizeRowHeaders = true;
        }

        public bool Editable { get { return _Editable; } set { _Editable = value; _Owner.Invalidate(); } }
        public bool ResizeRowHeaders { get; set; }
    }

    public class VGridControlBase : ScrollableControl, ISupportInitialize
    {
        private const int DefaultRowHeight = 20;
        private readonly VGridRows _Rows;
        private readonly RepositoryItemCollection _RepositoryItems = new RepositoryItemCollection();
        private readonly VGridAppearanceCollection _Appearance;
        private readonly VGridOptionsBehavior _OptionsBehavior;
        private readonly List<KeyValuePair<BaseRow, Rectangle>> _Layout = new List<KeyValuePair<BaseRow, Rectangle>>();
        private int _RowHeaderWidth = 100;
        private int _RecordWidth = 100;
        private BaseRow _FocusedRow;
        private BaseEdit _ActiveEditor;
        private BaseRow _EditorRow;
        private bool _ClosingEditor;
        private int _UpdateLock;
        private bool _ResizingHeader;

        public event CellValueChangedEventHandler CellValueChanged;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;

        public VGridControlBase()
        {
            _Rows = new VGridRows(this);
            _Appearance = new VGridAppearanceCollection(this);
            _OptionsBehavior = new VGridOptionsBehavior(this);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            AutoScroll = true;
            BackColor = SystemColors.Window;
        }

        #region Properties

        public VGridRows Rows { get { return _Rows; } }
        public RepositoryItemCollection RepositoryItems { get { return _RepositoryItems; } }
        public VGridAppearanceCollection Appearance { get { return _Appearance; } }
        public VGridOptionsBehavior OptionsBehavior { get { return _OptionsBehavior; } }

        /// <summary>
        /// The width of the caption column.
        /// </summary>
        public int RowHeaderWidth
        {
            get { return _RowHeaderWidth; }
            set { _RowHeaderWidth = Math.Max(20, value); OnRowsChanged(); }
        }

        /// <summary>
        /// The minimum width of the value column.
        /// </summary>
        public int RecordWidth
        {
            get { return _RecordWidth; }
            set { _RecordWidth = Math.Max(20, value); OnRowsChanged(); }
        }

        public int FocusedRecord
        {
            get { return 0; }
            set { }
        }

        [Browsable(false)]
        public BaseRow FocusedRow
        {
            get { return _FocusedRow; }
            set
            {
                if (_FocusedRow == value)
                    return;
                if (_ActiveEditor != null)
                    CloseEditor();
                BaseRow old = _FocusedRow;
                _FocusedRow = value;
                MakeRowVisible(value);
                Invalidate();
                FocusedRowChangedEventHandler handler = FocusedRowChanged;
                if (handler != null)
                    handler(this, new FocusedRowChangedEventArgs(value, old));
            }
        }

        [Browsable(false)]
        public BaseEdit ActiveEditor { get { return _ActiveEditor; } }

        public BaseRow GetRowByFieldName(string fieldName)
        {
            return _Rows.GetRowByFieldName(fieldName);
        }

        #endregion

        #region Layout and painting

        public void BeginUpdate()
        {
            _UpdateLock++;
        }

        public void EndUpdate()
        {
            if (_UpdateLock > 0 && --_UpdateLock == 0)
                OnRowsChanged();
        }

        internal void OnRowsChanged()
        {
            if (_UpdateLock > 0)
                return;
            CalcLayout();
            Invalidate();
        }

        internal void OnRowValueChanged(BaseRow row)
        {
            if (row == _EditorRow && _ActiveEditor != null && !_ActiveEditor.IsModified && !_ClosingEditor)
            {
                _ActiveEditor.EditValue = row.Properties.Value;
                _ActiveEditor.IsModified = false;
            }
            Invalidate();
            CellValueChangedEventHandler handler = CellValueChanged;
            if (handler != null)
                handler(this, new CellValueChangedEventArgs(row, 0, row.Properties.Value));
        }

        private int RowHeight(BaseRow row)
        {
            if (row.Height > 0)
                return row.Height;
            if (row.IsCategory)
                return DefaultRowHeight + 2;
            RepositoryItem edit = row.Properties.RowEdit;
            if (edit is RepositoryItemMemoEdit || edit is RepositoryItemPictureEdit || edit is RepositoryItemRadioGroup)
                return edit.AutoHeight && !(edit is RepositoryItemPictureEdit) ? DefaultRowHeight : DefaultRowHeight * 3;
            return Math.Max(DefaultRowHeight, Font.Height + 7);
        }

        private void CalcLayout()
        {
            _Layout.Clear();
            int y = 0;
            AddLayout(_Rows, ref y);
            AutoScrollMinSize = new Size(_RowHeaderWidth + _RecordWidth, y);
            PlaceEditor();
        }

        private void AddLayout(VGridRows rows, ref int y)
        {
            foreach (BaseRow row in rows)
            {
                if (!row.Visible)
                    continue;
                int height = RowHeight(row);
                _Layout.Add(new KeyValuePair<BaseRow, Rectangle>(row, new Rectangle(0, y, 0, height)));
                y += height;
                if (row.Expanded)
                    AddLayout(row.ChildRows, ref y);
            }
        }

        private Rectangle RowBounds(BaseRow row)
        {
            foreach (KeyValuePair<BaseRow, Rectangle> pair in _Layout)
            {
                if (pair.Key == row)
                {
                    Rectangle r = pair.Value;
                    return new Rectangle(AutoScrollPosition.X, r.Y + AutoScrollPosition.Y, Math.Max(ClientSize.Width, _RowHeaderWidth + _RecordWidth), r.Height);
                }
            }
            return Rectangle.Empty;
        }

        private Rectangle ValueBounds(BaseRow row)
        {
            Rectangle bounds = RowBounds(row);
            if (bounds.IsEmpty)
                return bounds;
            return new Rectangle(bounds.X + _RowHeaderWidth + 1, bounds.Y, Math.Max(10, bounds.Width - _RowHeaderWidth - 1), bounds.Height - 1);
        }

        private BaseRow RowAt(Point point)
        {
            foreach (KeyValuePair<BaseRow, Rectangle> pair in _Layout)
            {
                Rectangle r = pair.Value;
                int top = r.Y + AutoScrollPosition.Y;
                if (point.Y >= top && point.Y < top + r.Height)
                    return pair.Key;
            }
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(_Appearance.Empty.GetBackColor(BackColor));
            foreach (KeyValuePair<BaseRow, Rectangle> pair in _Layout)
            {
                BaseRow row = pair.Key;
                Rectangle bounds = RowBounds(row);
                if (!bounds.IntersectsWith(e.ClipRectangle))
                    continue;
                bool focused = row == _FocusedRow;
                if (row.IsCategory)
                {
                    XPaint.FillBackground(g, _Appearance.Category, bounds, SystemColors.Control);
                    using (Font bold = new Font(Font, FontStyle.Bold))
                        XPaint.DrawString(g, (row.HasChildren ? (row.Expanded ? "\u25BE " : "\u25B8 ") : string.Empty) + row.Properties.GetCaption(),
                            _Appearance.Category, new Rectangle(bounds.X + 4, bounds.Y, bounds.Width - 4, bounds.Height), bold, SystemColors.ControlText, HorzAlignment.Near, false);
                }
                else
                {
                    Rectangle header = new Rectangle(bounds.X, bounds.Y, _RowHeaderWidth, bounds.Height);
                    AppearanceObject headerAppearance = focused ? _Appearance.FocusedRow : _Appearance.RowHeaderPanel;
                    XPaint.FillBackground(g, headerAppearance, header, focused ? SystemColors.Highlight : SystemColors.Control);
                    int indent = 4 + row.Level * 10;
                    XPaint.DrawString(g, row.Properties.GetCaption(), headerAppearance, new Rectangle(header.X + indent, header.Y, header.Width - indent - 2, header.Height),
                        Font, focused ? SystemColors.HighlightText : SystemColors.ControlText, HorzAlignment.Near, false);
                    Rectangle value = ValueBounds(row);
                    XPaint.FillBackground(g, _Appearance.RecordValue, value, focused ? SystemColors.Info : BackColor);
                    if (row != _EditorRow || _ActiveEditor == null)
                        DrawValue(g, row, value);
                }
                g.DrawLine(SystemPens.ControlLight, bounds.X, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
                if (!row.IsCategory)
                    g.DrawLine(SystemPens.ControlLight, bounds.X + _RowHeaderWidth, bounds.Y, bounds.X + _RowHeaderWidth, bounds.Bottom);
            }
        }

        private void DrawValue(Graphics g, BaseRow row, Rectangle bounds)
        {
            RepositoryItem edit = row.Properties.RowEdit;
            object value = row.Properties.Value;
            AppearanceObject appearance = new AppearanceObject();
            appearance.Combine(_Appearance.RecordValue);
            if (edit == null)
            {
                string text = row.Properties.Format.IsEmpty ? Convert.ToString(value, CultureInfo.CurrentCulture) : row.Properties.Format.GetDisplayText(value);
                XPaint.DrawString(g, text, appearance, Rectangle.Inflate(bounds, -2, 0), Font, ForeColor, HorzAlignment.Near, false);
                return;
            }
            BaseEditViewInfo info = edit.CreateViewInfo();
            info.EditValue = value;
            info.Bounds = bounds;
            if (!appearance.ShouldUseFont)
            {
                appearance.Font = Font;
                appearance.Options.UseFont = true;
            }
            if (!appearance.ShouldUseForeColor)
            {
                appearance.ForeColor = value == null ? SystemColors.GrayText : ForeColor;
                appearance.Options.UseForeColor = true;
            }
            info.PaintAppearance = appearance;
            edit.CreatePainter().Draw(g, info);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            PlaceEditor();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            PlaceEditor();
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            PlaceEditor();
            Invalidate();
        }

        private void MakeRowVisible(BaseRow row)
        {
            if (row == null)
                return;
            Rectangle bounds = RowBounds(row);
            if (bounds.IsEmpty)
                return;
            int top = bounds.Y - AutoScrollPosition.Y;
            if (bounds.Y < 0)
                AutoScrollPosition = new Point(-AutoScrollPosition.X, top);
            else if (bounds.Bottom > ClientSize.Height)
                AutoScrollPosition = new Point(-AutoScrollPosition.X, top + bounds.Height - ClientSize.Height);
            PlaceEditor();
        }

        #endregion

        #region Mouse and keys

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Focused && _ActiveEditor == null)
                Focus();
            if (e.Button != MouseButtons.Left)
                return;
            int headerEdge = AutoScrollPosition.X + _RowHeaderWidth;
            if (_OptionsBehavior.ResizeRowHeaders && Math.Abs(e.X - headerEdge) <= 3)
            {
                _ResizingHeader = true;
                Capture = true;
                return;
            }
            BaseRow row = RowAt(e.Location);
            if (row == null)
                return;
            if (row.IsCategory)
            {
                FocusedRow = row;
                if (row.HasChildren)
                    row.Expanded = !row.Expanded;
                return;
            }
            FocusedRow = row;
            if (e.X > headerEdge)
            {
                BaseEdit editor = ShowEditorCore();
                ButtonEdit buttons = editor as ButtonEdit;
                if (buttons != null)
                {
                    Point local = buttons.PointToClient(PointToScreen(e.Location));
                    EditorButton button = buttons.GetButtonAt(local);
                    if (button != null && button.Enabled)
                        buttons.PerformClick(button);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int headerEdge = AutoScrollPosition.X + _RowHeaderWidth;
            if (_ResizingHeader)
            {
                RowHeaderWidth = e.X - AutoScrollPosition.X;
                return;
            }
            Cursor = _OptionsBehavior.ResizeRowHeaders && Math.Abs(e.X - headerEdge) <= 3 ? Cursors.VSplit : Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_ResizingHeader)
            {
                _ResizingHeader = false;
                Capture = false;
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            return key == Keys.Up || key == Keys.Down || key == Keys.Enter || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                MoveFocus(e.KeyCode == Keys.Down ? 1 : -1);
                e.Handled = true;
            }
            else if ((e.KeyCode == Keys.Enter || e.KeyCode == Keys.F2) && _FocusedRow != null)
            {
                ShowEditor();
                e.Handled = true;
            }
        }

        private void MoveFocus(int delta)
        {
            int index = -1;
            for (int i = 0; i < _Layout.Count; i++)
            {
                if (_Layout[i].Key == _FocusedRow)
                    index = i;
            }
            int next = Math.Max(0, Math.Min(_Layout.Count - 1, index + delta));
            if (next >= 0 && next < _Layout.Count)
                FocusedRow = _Layout[next].Key;
        }

        #endregion

        #region Editors

        private bool CanEdit(BaseRow row)
        {
            return row != null && !row.IsCategory && _OptionsBehavior.Editable && row.Properties.AllowEdit;
        }

        public void ShowEditor()
        {
            ShowEditorCore();
        }

        /// <summary>
        /// Opens the focused row's editor over its value: made by the row's repository item
        /// (CreateEditor, then Assign), marked in-place and filled with the row's value.
        /// </summary>
        private BaseEdit ShowEditorCore()
        {
            BaseRow row = _FocusedRow;
            if (!CanEdit(row))
                return null;
            if (_ActiveEditor != null)
            {
                if (_EditorRow == row)
                    return _ActiveEditor;
                CloseEditor();
                if (_ActiveEditor != null)
                    return null;
            }
            RepositoryItem item = row.Properties.RowEdit ?? new RepositoryItemTextEdit();
            BaseEdit editor = item.CreateEditor();
            editor.Properties.Assign(item);
            if (row.Properties.ReadOnly)
                editor.Properties.ReadOnly = true;
            editor.Properties.BorderStyle = BorderStyles.NoBorder;
            editor.SetInplaceType(InplaceType.Grid);
            editor.EditValue = row.Properties.Value;
            editor.IsModified = false;
            _ActiveEditor = editor;
            _EditorRow = row;
            Controls.Add(editor);
            PlaceEditor();
            editor.Leave += OnEditorLeave;
            editor.KeyDown += OnEditorKeyDown;
            editor.Focus();
            Invalidate();
            EventHandler handler = ShownEditor;
            if (handler != null)
                handler(this, EventArgs.Empty);
            return editor;
        }

        private void PlaceEditor()
        {
            if (_ActiveEditor == null || _EditorRow == null)
                return;
            Rectangle bounds = ValueBounds(_EditorRow);
            if (!bounds.IsEmpty)
                _ActiveEditor.Bounds = bounds;
        }

        private void OnEditorLeave(object sender, EventArgs e)
        {
            BaseEdit editor = (BaseEdit)sender;
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    if (_ActiveEditor == editor && !editor.ContainsFocus)
                        CloseEditor();
                }));
            }
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled)
                return;
            PopupBaseEdit popup = sender as PopupBaseEdit;
            if (popup != null && popup.IsPopupOpen)
                return;
            if (e.KeyCode == Keys.Escape)
            {
                HideEditor();
                Focus();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Enter && (!(sender is MemoEdit) || e.Control))
            {
                CloseEditor();
                Focus();
                e.Handled = true;
            }
            else if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && !(sender is MemoEdit) && !(sender is ComboBoxEdit) && !(sender is SpinEdit))
            {
                CloseEditor();
                if (_ActiveEditor == null)
                {
                    Focus();
                    MoveFocus(e.KeyCode == Keys.Down ? 1 : -1);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Saves the editor's value into the row when it changed and is valid.
        /// </summary>
        public bool PostEditor()
        {
            BaseEdit editor = _ActiveEditor;
            if (editor == null || !editor.IsModified)
                return true;
            if (!editor.DoValidate())
                return false;
            _EditorRow.Properties.Value = editor.EditValue;
            editor.IsModified = false;
            return true;
        }

        /// <summary>
        /// Saves the editor's value (when changed and valid) and closes the editor.
        /// </summary>
        public void CloseEditor()
        {
            BaseEdit editor = _ActiveEditor;
            if (editor == null || _ClosingEditor)
                return;
            _ClosingEditor = true;
            try
            {
                if (!PostEditor())
                {
                    string message = string.IsNullOrEmpty(editor.ErrorText) ? "Invalid value." : editor.ErrorText;
                    DialogResult answer = MessageBox.Show(FindForm(), message + Environment.NewLine + "Do you want to correct the value?",
                        "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                    if (answer == DialogResult.Yes)
                    {
                        editor.Focus();
                        return;
                    }
                }
                HideEditor();
            }
            finally
            {
                _ClosingEditor = false;
            }
        }

        /// <summary>
        /// Closes the editor without saving its value.
        /// </summary>
        public void HideEditor()
        {
            BaseEdit editor = _ActiveEditor;
            if (editor == null)
                return;
            _ActiveEditor = null;
            _EditorRow = null;
            editor.Leave -= OnEditorLeave;
            editor.KeyDown -= OnEditorKeyDown;
            bool hadFocus = editor.ContainsFocus;
            Controls.Remove(editor);
            if (hadFocus && CanFocus)
                Focus();
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(editor.Dispose));
            else
                editor.Dispose();
            Invalidate();
            EventHandler handler = HiddenEditor;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        #region Layout files

        public void SaveLayoutToXml(string xmlFile)
        {
            using (FileStream stream = File.Create(xmlFile))
                SaveLayoutToStream(stream);
        }

        public void RestoreLayoutFromXml(string xmlFile)
        {
            using (FileStream stream = File.OpenRead(xmlFile))
                RestoreLayoutFromStream(stream);
        }

        /// <summary>
        /// Writes the grid layout as XML: header width, record width and for each row its name, field,
        /// caption, height, visibility, expansion and value, every setting as an element
        /// &lt;property name="..."&gt;...&lt;/property&gt;.
        /// </summary>
        public void SaveLayoutToStream(Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.CloseOutput = false;
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartElement("XtraSerializer");
                writer.WriteAttributeString("version", "1.0");
                writer.WriteAttributeString("application", "VGrid");
                WriteProperty(writer, "RowHeaderWidth", XmlConvert.ToString(_RowHeaderWidth));
                WriteProperty(writer, "RecordWidth", XmlConvert.ToString(_RecordWidth));
                WriteRows(writer, _Rows);
                writer.WriteEndElement();
            }
        }

        private static void WriteRows(XmlWriter writer, VGridRows rows)
        {
            writer.WriteStartElement("property");
            writer.WriteAttributeString("name", "Rows");
            writer.WriteAttributeString("iskey", "true");
            writer.WriteAttributeString("value", XmlConvert.ToString(rows.Count));
            int index = 1;
            foreach (BaseRow row in rows)
            {
                writer.WriteStartElement("property");
                writer.WriteAttributeString("name", "Item" + index++);
                writer.WriteAttributeString("isnull", "true");
                writer.WriteAttributeString("iskey", "true");
                WriteProperty(writer, "Name", row.Name);
                WriteProperty(writer, "FieldName", row.Properties.FieldName);
                WriteProperty(writer, "Caption", row.Properties.Caption);
                WriteProperty(writer, "Height", XmlConvert.ToString(row.Height));
                WriteProperty(writer, "Visible", XmlConvert.ToString(row.Visible));
                WriteProperty(writer, "Expanded", XmlConvert.ToString(row.Expanded));
                WriteProperty(writer, "Value", Convert.ToString(row.Properties.Value, CultureInfo.InvariantCulture));
                if (row.HasChildren)
                    WriteRows(writer, row.ChildRows);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private static void WriteProperty(XmlWriter writer, string name, string value)
        {
            writer.WriteStartElement("property");
            writer.WriteAttributeString("name", name);
            writer.WriteString(value ?? string.Empty);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Applies a saved layout to the rows that exist (matched by name, else field name): order,
        /// height, visibility, expansion and caption; row values are not restored.
        /// </summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            XmlDocument document = new XmlDocument();
            document.Load(stream);
            XmlElement root = document.DocumentElement;
            if (root == null)
                return;
            BeginUpdate();
            try
            {
                foreach (XmlNode node in root.ChildNodes)
                {
                    XmlElement element = node as XmlElement;
                    if (element == null || element.Name != "property")
                        continue;
                    switch (element.GetAttribute("name"))
                    {
                        case "RowHeaderWidth":
                            _RowHeaderWidth = Math.Max(20, XmlConvert.ToInt32(element.InnerText));
                            break;
                        case "RecordWidth":
                            _RecordWidth = Math.Max(20, XmlConvert.ToInt32(element.InnerText));
                            break;
                        case "Rows":
                            RestoreRows(element, _Rows);
                            break;
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        private void RestoreRows(XmlElement rowsElement, VGridRows rows)
        {
            int position = 0;
            foreach (XmlNode node in rowsElement.ChildNodes)
            {
                XmlElement item = node as XmlElement;
                if (item == null || item.Name != "property")
                    continue;
                Dictionary<string, XmlElement> properties = new Dictionary<string, XmlElement>();
                foreach (XmlNode child in item.ChildNodes)
                {
                    XmlElement property = child as XmlElement;
                    if (property != null && property.Name == "property")
                        properties[property.GetAttribute("name")] = property;
                }
                BaseRow row = FindRow(rows, Text(properties, "Name"), Text(properties, "FieldName"));
                if (row == null)
                    continue;
                int current = rows.IndexOf(row);
                if (current != position && position < rows.Count)
                {
                    rows.Remove(row);
                    rows.Insert(position, row);
                }
                position++;
                string height = Text(properties, "Height");
                if (height.Length > 0)
                    row.Height = XmlConvert.ToInt32(height);
                string visible = Text(properties, "Visible");
                if (visible.Length > 0)
                    row.Visible = XmlConvert.ToBoolean(visible);
                string expanded = Text(properties, "Expanded");
                if (expanded.Length > 0)
                    row.Expanded = XmlConvert.ToBoolean(expanded);
                string caption = Text(properties, "Caption");
                if (caption.Length > 0)
                    row.Properties.Caption = caption;
                XmlElement children;
                if (properties.TryGetValue("Rows", out children))
                    RestoreRows(children, row.ChildRows);
            }
        }

        private static string Text(Dictionary<string, XmlElement> properties, string name)
        {
            XmlElement element;
            return properties.TryGetValue(name, out element) ? element.InnerText : string.Empty;
        }

        private static BaseRow FindRow(VGridRows rows, string name, string fieldName)
        {
            foreach (BaseRow row in rows)
            {
                if (!string.IsNullOrEmpty(name) && row.Name == name)
                    return row;
            }
            foreach (BaseRow row in rows)
            {
                if (!string.IsNullOrEmpty(fieldName) && row.Properties.FieldName == fieldName)
                    return row;
            }
            return null;
        }

        #endregion

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }
    }

    public class VGridControl : VGridControlBase
    {
    }
}
