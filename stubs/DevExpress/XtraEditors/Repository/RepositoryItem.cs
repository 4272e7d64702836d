// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. A repository item is the settings object of an editor. A standalone editor (a
// System.Windows.Forms control) reads its Properties live; grids keep one item per column and make
// in-place editors from it with CreateEditor and Assign.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private static readonly object _ClickKey = new object();
        private static readonly object _DoubleClickKey = new object();
        private static readonly object _EditValueChangedKey = new object();
        private static readonly object _EditValueChangingKey = new object();
        private static readonly object _ValidatingKey = new object();
        private static readonly object _KeyDownKey = new object();
        private static readonly object _KeyPressKey = new object();
        private static readonly object _EnterKey = new object();
        private static readonly object _LeaveKey = new object();

        private string _Name = string.Empty;
        private object _Tag;
        private bool _ReadOnly;
        private bool _Enabled = true;
        private bool _AutoHeight = true;
        private BorderStyles _BorderStyle = BorderStyles.Default;
        private readonly AppearanceObject _Appearance = new AppearanceObject();
        private readonly AppearanceObject _AppearanceDisabled = new AppearanceObject();
        private readonly AppearanceObject _AppearanceReadOnly = new AppearanceObject();
        private readonly AppearanceObject _AppearanceFocused = new AppearanceObject();
        private readonly FormatInfo _DisplayFormat = new FormatInfo();
        private readonly FormatInfo _EditFormat = new FormatInfo();
        private int _LockCount;
        private bool _ChangedWhileLocked;
        private BaseEdit _OwnerEdit;

        /// <summary>
        /// Raised after any setting changed (grids redraw their cells).
        /// </summary>
        public event EventHandler PropertiesChanged;

        public RepositoryItem()
        {
            EventHandler onChanged = delegate { OnPropertiesChanged(); };
            _Appearance.Changed += onChanged;
            _AppearanceDisabled.Changed += onChanged;
            _AppearanceReadOnly.Changed += onChanged;
            _AppearanceFocused.Changed += onChanged;
            _DisplayFormat.Changed += onChanged;
            _EditFormat.Changed += onChanged;
        }

        #region Settings

        /// <summary>
        /// The name of the editor these settings belong to in the registry.
        /// </summary>
        public virtual string EditorTypeName
        {
            get { return string.Empty; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value ?? string.Empty; }
        }

        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set { if (_ReadOnly != value) { _ReadOnly = value; OnPropertiesChanged(); } }
        }

        public bool Enabled
        {
            get { return _Enabled; }
            set { if (_Enabled != value) { _Enabled = value; OnPropertiesChanged(); } }
        }

        /// <summary>
        /// When set, a standalone editor keeps the height of one text line whatever size it is given.
        /// </summary>
        public bool AutoHeight
        {
            get { return _AutoHeight; }
            set { if (_AutoHeight != value) { _AutoHeight = value; OnPropertiesChanged(); } }
        }

        public BorderStyles BorderStyle
        {
            get { return _BorderStyle; }
            set { if (_BorderStyle != value) { _BorderStyle = value; OnPropertiesChanged(); } }
        }

        public AppearanceObject Appearance { get { return _Appearance; } }
        public AppearanceObject AppearanceDisabled { get { return _AppearanceDisabled; } }
        public AppearanceObject AppearanceReadOnly { get { return _AppearanceReadOnly; } }
        public AppearanceObject AppearanceFocused { get { return _AppearanceFocused; } }

        /// <summary>
        /// How a value is shown when it is not being edited.
        /// </summary>
        public FormatInfo DisplayFormat { get { return _DisplayFormat; } }

        /// <summary>
        /// How a value is shown while it is edited.
        /// </summary>
        public FormatInfo EditFormat { get { return _EditFormat; } }

        /// <summary>
        /// The editor whose Properties these are; null for items kept by a grid or repository.
        /// </summary>
        [Browsable(false)]
        public BaseEdit OwnerEdit { get { return _OwnerEdit; } }

        public bool IsLockUpdate { get { return _LockCount > 0; } }

        #endregion

        #region Events

        public event EventHandler Click
        {
            add { Events.AddHandler(_ClickKey, value); }
            remove { Events.RemoveHandler(_ClickKey, value); }
        }

        public event EventHandler DoubleClick
        {
            add { Events.AddHandler(_DoubleClickKey, value); }
            remove { Events.RemoveHandler(_DoubleClickKey, value); }
        }

        public event EventHandler EditValueChanged
        {
            add { Events.AddHandler(_EditValueChangedKey, value); }
            remove { Events.RemoveHandler(_EditValueChangedKey, value); }
        }

        public event ChangingEventHandler EditValueChanging
        {
            add { Events.AddHandler(_EditValueChangingKey, value); }
            remove { Events.RemoveHandler(_EditValueChangingKey, value); }
        }

        public event CancelEventHandler Validating
        {
            add { Events.AddHandler(_ValidatingKey, value); }
            remove { Events.RemoveHandler(_ValidatingKey, value); }
        }

        public event System.Windows.Forms.KeyEventHandler KeyDown
        {
            add { Events.AddHandler(_KeyDownKey, value); }
            remove { Events.RemoveHandler(_KeyDownKey, value); }
        }

        public event System.Windows.Forms.KeyPressEventHandler KeyPress
        {
            add { Events.AddHandler(_KeyPressKey, value); }
            remove { Events.RemoveHandler(_KeyPressKey, value); }
        }

        public event EventHandler Enter
        {
            add { Events.AddHandler(_EnterKey, value); }
            remove { Events.RemoveHandler(_EnterKey, value); }
        }

        public event EventHandler Leave
        {
            add { Events.AddHandler(_LeaveKey, value); }
            remove { Events.RemoveHandler(_LeaveKey, value); }
        }

        protected internal void RaiseEvent(object key, object sender, EventArgs e)
        {
            Delegate handler = Events[key];
            if (handler != null)
                handler.DynamicInvoke(sender, e);
        }

        protected internal virtual void RaiseClick(object sender, EventArgs e) { RaiseEvent(_ClickKey, sender, e); }
        protected internal virtual void RaiseDoubleClick(object sender, EventArgs e) { RaiseEvent(_DoubleClickKey, sender, e); }
        protected internal virtual void RaiseEditValueChanged(object sender, EventArgs e) { RaiseEvent(_EditValueChangedKey, sender, e); }
        protected internal virtual void RaiseEditValueChanging(object sender, ChangingEventArgs e) { RaiseEvent(_EditValueChangingKey, sender, e); }
        protected internal virtual void RaiseValidating(object sender, CancelEventArgs e) { RaiseEvent(_ValidatingKey, sender, e); }
        protected internal virtual void RaiseKeyDown(object sender, System.Windows.Forms.KeyEventArgs e) { RaiseEvent(_KeyDownKey, sender, e); }
        protected internal virtual void RaiseKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) { RaiseEvent(_KeyPressKey, sender, e); }
        protected internal virtual void RaiseEnter(object sender, EventArgs e) { RaiseEvent(_EnterKey, sender, e); }
        protected internal virtual void RaiseLeave(object sender, EventArgs e) { RaiseEvent(_LeaveKey, sender, e); }

        #endregion

        #region Update and copy

        public virtual void BeginUpdate()
        {
            _LockCount++;
        }

        public virtual void EndUpdate()
        {
            if (_LockCount > 0 && --_LockCount == 0 && _ChangedWhileLocked)
            {
                _ChangedWhileLocked = false;
                OnPropertiesChanged();
            }
        }

        public void CancelUpdate()
        {
            if (_LockCount > 0)
                _LockCount--;
        }

        /// <summary>
        /// Hands a changed setting on to the owning editor and to anyone listening.
        /// </summary>
        protected virtual void OnPropertiesChanged()
        {
            if (_LockCount > 0)
            {
                _ChangedWhileLocked = true;
                return;
            }
            if (_OwnerEdit != null && !_OwnerEdit.IsDisposed)
                _OwnerEdit.OnPropertiesChanged();
            EventHandler handler = PropertiesChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Copies the settings and event handlers of another item onto this one.
        /// </summary>
        public virtual void Assign(RepositoryItem item)
        {
            if (item == null)
                return;
            BeginUpdate();
            try
            {
                _Name = item._Name;
                _Tag = item._Tag;
                _ReadOnly = item._ReadOnly;
                _Enabled = item._Enabled;
                _AutoHeight = item._AutoHeight;
                _BorderStyle = item._BorderStyle;
                _Appearance.Assign(item._Appearance);
                _AppearanceDisabled.Assign(item._AppearanceDisabled);
                _AppearanceReadOnly.Assign(item._AppearanceReadOnly);
                _AppearanceFocused.Assign(item._AppearanceFocused);
                _DisplayFormat.Assign(item._DisplayFormat);
                _EditFormat.Assign(item._EditFormat);
                if (!ReferenceEquals(item, this))
                    Events.AddHandlers(item.Events);
                _ChangedWhileLocked = true;
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// A new item of the same type with the same settings.
        /// </summary>
        public virtual RepositoryItem Clone()
        {
            RepositoryItem copy = (RepositoryItem)Activator.CreateInstance(GetType());
            copy.Assign(this);
            return copy;
        }

        internal void SetOwnerEdit(BaseEdit owner)
        {
            _OwnerEdit = owner;
        }

        #endregion

        #region Editors and display

        private EditorClassInfo FindClassInfo()
        {
            EditorClassInfo info = EditorRegistrationInfo.Default.Editors[EditorTypeName];
            if (info == null)
                throw new InvalidOperationException("No editor is registered under the name '" + EditorTypeName + "'.");
            return info;
        }

        /// <summary>
        /// A new editor of the kind registered for EditorTypeName. Grids then copy these settings
        /// onto it with Properties.Assign.
        /// </summary>
        public virtual BaseEdit CreateEditor()
        {
            return FindClassInfo().CreateEditor();
        }

        public virtual BaseEditViewInfo CreateViewInfo()
        {
            EditorClassInfo info = EditorRegistrationInfo.Default.Editors[EditorTypeName];
            return info == null ? new BaseEditViewInfo(this) : info.CreateViewInfo(this);
        }

        public virtual BaseEditPainter CreatePainter()
        {
            EditorClassInfo info = EditorRegistrationInfo.Default.Editors[EditorTypeName];
            return info == null ? new BaseEditPainter() : info.Painter;
        }

        /// <summary>
        /// The text shown for a value when it is not edited.
        /// </summary>
        public virtual string GetDisplayText(object editValue)
        {
            return GetDisplayText(_DisplayFormat, editValue);
        }

        public virtual string GetDisplayText(FormatInfo format, object editValue)
        {
            if (editValue == null || editValue is DBNull)
                return string.Empty;
            if (format == null || format.IsEmpty)
                return Convert.ToString(editValue);
            return format.GetDisplayText(editValue);
        }

        /// <summary>
        /// The appearance in force for an editor state: disabled, read-only, focused or normal.
        /// </summary>
        public AppearanceObject GetAppearance(bool enabled, bool focused)
        {
            AppearanceObject result = _Appearance.Clone();
            if (!enabled)
                result.Combine(_AppearanceDisabled);
            else if (_ReadOnly)
                result.Combine(_AppearanceReadOnly);
            else if (focused)
                result.Combine(_AppearanceFocused);
            return result;
        }

        #endregion

        #region ISupportInitialize

        public virtual void BeginInit()
        {
            BeginUpdate();
        }

        public virtual void EndInit()
        {
            EndUpdate();
        }

        #endregion

        public override string ToString()
        {
            return string.IsNullOrEmpty(_Name) ? GetType().Name : _Name;
        }
    }

    /// <summary>
    /// The repository items kept by a grid, bar manager or ribbon, to be shared by columns and rows.
    /// </summary>
    public class RepositoryItemCollection : IEnumerable<RepositoryItem>, IEnumerable
    {
        private readonly List<RepositoryItem> _Items = new List<RepositoryItem>();

        public int Count { get { return _Items.Count; } }

        public RepositoryItem this[int index] { get { return _Items[index]; } }

        public RepositoryItem this[string name]
        {
            get { return _Items.Find(i => i.Name == name); }
        }

        public int Add(RepositoryItem item)
        {
            if (item == null)
                return -1;
            int index = _Items.IndexOf(item);
            if (index >= 0)
                return index;
            _Items.Add(item);
            return _Items.Count - 1;
        }

        public void AddRange(RepositoryItem[] items)
        {
            if (items == null)
                return;
            foreach (RepositoryItem item in items)
                Add(item);
        }

        public void Remove(RepositoryItem item)
        {
            _Items.Remove(item);
        }

        public void Clear()
        {
            _Items.Clear();
        }

        public bool Contains(RepositoryItem item)
        {
            return _Items.Contains(item);
        }

        public int IndexOf(RepositoryItem item)
        {
            return _Items.IndexOf(item);
        }

        /// <summary>
        /// Creates an item of a registered editor by name and adds it.
        /// </summary>
        public RepositoryItem Add(string editorName)
        {
            EditorClassInfo info = EditorRegistrationInfo.Default.Editors[editorName];
            if (info == null)
                throw new ArgumentException("No editor is registered under the name '" + editorName + "'.", "editorName");
            RepositoryItem item = info.CreateRepositoryItem();
            Add(item);
            return item;
        }

        public IEnumerator<RepositoryItem> GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Items.GetEnumerator();
        }
    }
}
