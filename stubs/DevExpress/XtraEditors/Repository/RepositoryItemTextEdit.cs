// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Settings of the text-based editors (TextBox / MaskedTextBox underneath), of button
// editors and of popup editors.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private string _NullText = string.Empty;
        private char _PasswordChar = '\0';
        private int _MaxLength;
        private DefaultBoolean _AllowNullInput = DefaultBoolean.Default;
        private CharacterCasing _CharacterCasing = CharacterCasing.Normal;
        private readonly MaskProperties _Mask = new MaskProperties();

        public RepositoryItemTextEdit()
        {
            _Mask.Changed += delegate { OnPropertiesChanged(); };
        }

        public override string EditorTypeName
        {
            get { return "TextEdit"; }
        }

        /// <summary>
        /// Shown, greyed, when the edit value is null.
        /// </summary>
        public string NullText
        {
            get { return _NullText; }
            set { _NullText = value ?? string.Empty; OnPropertiesChanged(); }
        }

        public char PasswordChar
        {
            get { return _PasswordChar; }
            set { _PasswordChar = value; OnPropertiesChanged(); }
        }

        /// <summary>
        /// The most characters that can be typed; 0 for no limit.
        /// </summary>
        public int MaxLength
        {
            get { return _MaxLength; }
            set { _MaxLength = Math.Max(0, value); OnPropertiesChanged(); }
        }

        /// <summary>
        /// Whether clearing the text (or Ctrl+Delete / Ctrl+0) sets the value to null.
        /// </summary>
        public DefaultBoolean AllowNullInput
        {
            get { return _AllowNullInput; }
            set { _AllowNullInput = value; OnPropertiesChanged(); }
        }

        public CharacterCasing CharacterCasing
        {
            get { return _CharacterCasing; }
            set { _CharacterCasing = value; OnPropertiesChanged(); }
        }

        public MaskProperties Mask { get { return _Mask; } }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemTextEdit source = item as RepositoryItemTextEdit;
                if (source != null)
                {
                    _NullText = source._NullText;
                    _PasswordChar = source._PasswordChar;
                    _MaxLength = source._MaxLength;
                    _AllowNullInput = source._AllowNullInput;
                    _CharacterCasing = source._CharacterCasing;
                    _Mask.Assign(source._Mask);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (editValue == null || editValue is DBNull)
                return string.Empty;
            if (_PasswordChar != '\0')
                return new string(_PasswordChar, Convert.ToString(editValue).Length);
            if (_Mask.IsActive && _Mask.UseMaskAsDisplayFormat)
                return _Mask.FormatValue(editValue);
            return base.GetDisplayText(format, editValue);
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        private ScrollBars _ScrollBars = ScrollBars.Vertical;
        private bool _WordWrap = true;
        private bool _AcceptsReturn = true;
        private bool _AcceptsTab;

        public RepositoryItemMemoEdit()
        {
            AutoHeight = false;
        }

        public override string EditorTypeName
        {
            get { return "MemoEdit"; }
        }

        public ScrollBars ScrollBars { get { return _ScrollBars; } set { _ScrollBars = value; OnPropertiesChanged(); } }
        public bool WordWrap { get { return _WordWrap; } set { _WordWrap = value; OnPropertiesChanged(); } }
        public bool AcceptsReturn { get { return _AcceptsReturn; } set { _AcceptsReturn = value; OnPropertiesChanged(); } }
        public bool AcceptsTab { get { return _AcceptsTab; } set { _AcceptsTab = value; OnPropertiesChanged(); } }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemMemoEdit source = item as RepositoryItemMemoEdit;
                if (source != null)
                {
                    _ScrollBars = source._ScrollBars;
                    _WordWrap = source._WordWrap;
                    _AcceptsReturn = source._AcceptsReturn;
                    _AcceptsTab = source._AcceptsTab;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private static readonly object _ButtonClickKey = new object();
        private static readonly object _ButtonPressedKey = new object();
        private readonly EditorButtonCollection _Buttons = new EditorButtonCollection();
        private TextEditStyles _TextEditStyle = TextEditStyles.Standard;

        public RepositoryItemButtonEdit()
        {
            _Buttons.CollectionChanged += delegate { OnPropertiesChanged(); };
            CreateDefaultButton();
        }

        public override string EditorTypeName
        {
            get { return "ButtonEdit"; }
        }

        public EditorButtonCollection Buttons { get { return _Buttons; } }

        public TextEditStyles TextEditStyle
        {
            get { return _TextEditStyle; }
            set { _TextEditStyle = value; OnPropertiesChanged(); }
        }

        public event ButtonPressedEventHandler ButtonClick
        {
            add { Events.AddHandler(_ButtonClickKey, value); }
            remove { Events.RemoveHandler(_ButtonClickKey, value); }
        }

        public event ButtonPressedEventHandler ButtonPressed
        {
            add { Events.AddHandler(_ButtonPressedKey, value); }
            remove { Events.RemoveHandler(_ButtonPressedKey, value); }
        }

        /// <summary>
        /// Adds the button a new editor of this kind starts with.
        /// </summary>
        public virtual void CreateDefaultButton()
        {
            EditorButton button = new EditorButton(ButtonPredefines.Ellipsis);
            button.IsDefaultButton = true;
            _Buttons.Add(button);
        }

        protected internal virtual void RaiseButtonClick(object sender, ButtonPressedEventArgs e)
        {
            RaiseEvent(_ButtonClickKey, sender, e);
        }

        protected internal virtual void RaiseButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            RaiseEvent(_ButtonPressedKey, sender, e);
        }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemButtonEdit source = item as RepositoryItemButtonEdit;
                if (source != null)
                {
                    _Buttons.Assign(source._Buttons);
                    _TextEditStyle = source._TextEditStyle;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal _MinValue;
        private decimal _MaxValue;
        private decimal _Increment = 1;
        private bool _IsFloatValue = true;

        public override string EditorTypeName
        {
            get { return "SpinEdit"; }
        }

        public override void CreateDefaultButton()
        {
            Buttons.Add(new EditorButton(ButtonPredefines.SpinDown));
            Buttons.Add(new EditorButton(ButtonPredefines.SpinUp));
        }

        /// <summary>
        /// The lowest value; when MinValue and MaxValue are both 0 there is no limit.
        /// </summary>
        public decimal MinValue { get { return _MinValue; } set { _MinValue = value; OnPropertiesChanged(); } }
        public decimal MaxValue { get { return _MaxValue; } set { _MaxValue = value; OnPropertiesChanged(); } }
        public decimal Increment { get { return _Increment; } set { _Increment = value; OnPropertiesChanged(); } }
        public bool IsFloatValue { get { return _IsFloatValue; } set { _IsFloatValue = value; OnPropertiesChanged(); } }

        /// <summary>
        /// The value kept within MinValue and MaxValue (when a range is set).
        /// </summary>
        public decimal CheckRange(decimal value)
        {
            if (_MinValue == 0 && _MaxValue == 0)
                return value;
            if (value < _MinValue)
                return _MinValue;
            if (value > _MaxValue)
                return _MaxValue;
            return value;
        }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemSpinEdit source = item as RepositoryItemSpinEdit;
                if (source != null)
                {
                    _MinValue = source._MinValue;
                    _MaxValue = source._MaxValue;
                    _Increment = source._Increment;
                    _IsFloatValue = source._IsFloatValue;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// Settings of a hyperlink editor: clicking the text raises OpenLink and then opens the link.
    /// </summary>
    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        private static readonly object _OpenLinkKey = new object();
        private Image _Image;
        private bool _SingleClick;
        private Color _LinkColor = Color.Empty;
        private string _Caption = string.Empty;

        public override string EditorTypeName
        {
            get { return "HyperLinkEdit"; }
        }

        public override void CreateDefaultButton()
        {
        }

        public Image Image { get { return _Image; } set { _Image = value; OnPropertiesChanged(); } }

        /// <summary>
        /// In a grid, one click on the cell opens the link (otherwise the cell is edited first).
        /// </summary>
        public bool SingleClick { get { return _SingleClick; } set { _SingleClick = value; OnPropertiesChanged(); } }

        public Color LinkColor { get { return _LinkColor; } set { _LinkColor = value; OnPropertiesChanged(); } }

        /// <summary>
        /// Text shown instead of the link itself, when set.
        /// </summary>
        public string Caption { get { return _Caption; } set { _Caption = value ?? string.Empty; OnPropertiesChanged(); } }

        public event OpenLinkEventHandler OpenLink
        {
            add { Events.AddHandler(_OpenLinkKey, value); }
            remove { Events.RemoveHandler(_OpenLinkKey, value); }
        }

        protected internal virtual void RaiseOpenLink(object sender, OpenLinkEventArgs e)
        {
            RaiseEvent(_OpenLinkKey, sender, e);
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (!string.IsNullOrEmpty(_Caption))
                return _Caption;
            return base.GetDisplayText(format, editValue);
        }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemHyperLinkEdit source = item as RepositoryItemHyperLinkEdit;
                if (source != null)
                {
                    _Image = source._Image;
                    _SingleClick = source._SingleClick;
                    _LinkColor = source._LinkColor;
                    _Caption = source._Caption;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    /// <summary>
    /// Settings shared by the editors with a drop-down (popup) part.
    /// </summary>
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        private static readonly object _PopupKey = new object();
        private static readonly object _QueryPopUpKey = new object();
        private static readonly object _CloseUpKey = new object();
        private static readonly object _ClosedKey = new object();
        private int _PopupWidth;
        private Size _PopupFormSize = Size.Empty;
        private bool _ShowPopupShadow = true;

        public override string EditorTypeName
        {
            get { return "PopupBaseEdit"; }
        }

        public override void CreateDefaultButton()
        {
            EditorButton button = new EditorButton(ButtonPredefines.Combo);
            button.IsDefaultButton = true;
            Buttons.Add(button);
        }

        /// <summary>
        /// The width of the drop-down; 0 uses the editor's width.
        /// </summary>
        public int PopupWidth { get { return _PopupWidth; } set { _PopupWidth = Math.Max(0, value); OnPropertiesChanged(); } }

        public Size PopupFormSize { get { return _PopupFormSize; } set { _PopupFormSize = value; OnPropertiesChanged(); } }

        public bool ShowPopupShadow { get { return _ShowPopupShadow; } set { _ShowPopupShadow = value; } }

        public event EventHandler Popup
        {
            add { Events.AddHandler(_PopupKey, value); }
            remove { Events.RemoveHandler(_PopupKey, value); }
        }

        public event CancelEventHandler QueryPopUp
        {
            add { Events.AddHandler(_QueryPopUpKey, value); }
            remove { Events.RemoveHandler(_QueryPopUpKey, value); }
        }

        public event CloseUpEventHandler CloseUp
        {
            add { Events.AddHandler(_CloseUpKey, value); }
            remove { Events.RemoveHandler(_CloseUpKey, value); }
        }

        public event EventHandler Closed
        {
            add { Events.AddHandler(_ClosedKey, value); }
            remove { Events.RemoveHandler(_ClosedKey, value); }
        }

        protected internal void RaisePopup(object sender, EventArgs e) { RaiseEvent(_PopupKey, sender, e); }
        protected internal void RaiseQueryPopUp(object sender, CancelEventArgs e) { RaiseEvent(_QueryPopUpKey, sender, e); }
        protected internal void RaiseCloseUp(object sender, CloseUpEventArgs e) { RaiseEvent(_CloseUpKey, sender, e); }
        protected internal void RaiseClosed(object sender, EventArgs e) { RaiseEvent(_ClosedKey, sender, e); }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemPopupBase source = item as RepositoryItemPopupBase;
                if (source != null)
                {
                    _PopupWidth = source._PopupWidth;
                    _PopupFormSize = source._PopupFormSize;
                    _ShowPopupShadow = source._ShowPopupShadow;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        private DateTime _MinValue = DateTime.MinValue;
        private DateTime _MaxValue = DateTime.MinValue;

        public RepositoryItemDateEdit()
        {
            DisplayFormat.FormatType = FormatType.DateTime;
            DisplayFormat.FormatString = "d";
            EditFormat.FormatType = FormatType.DateTime;
            EditFormat.FormatString = "d";
        }

        public override string EditorTypeName
        {
            get { return "DateEdit"; }
        }

        public override void CreateDefaultButton()
        {
            EditorButton button = new EditorButton(ButtonPredefines.DropDown);
            button.IsDefaultButton = true;
            Buttons.Add(button);
        }

        /// <summary>
        /// Earliest date that can be picked; DateTime.MinValue for no limit.
        /// </summary>
        public DateTime MinValue { get { return _MinValue; } set { _MinValue = value; OnPropertiesChanged(); } }
        public DateTime MaxValue { get { return _MaxValue; } set { _MaxValue = value; OnPropertiesChanged(); } }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemDateEdit source = item as RepositoryItemDateEdit;
                if (source != null)
                {
                    _MinValue = source._MinValue;
                    _MaxValue = source._MaxValue;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
