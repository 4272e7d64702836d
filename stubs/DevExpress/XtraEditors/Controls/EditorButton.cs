// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The buttons of a button editor, drawn by the editor with
// System.Windows.Forms.ButtonRenderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// One button of a button editor. Its Tag is handed back on click, so handlers can tell the
    /// buttons apart.
    /// </summary>
    public class EditorButton
    {
        private ButtonPredefines _Kind = ButtonPredefines.Ellipsis;
        private string _Caption = string.Empty;
        private Image _Image;
        private object _Tag;
        private bool _Enabled = true;
        private bool _Visible = true;
        private bool _IsLeft;
        private int _Width = -1;
        private string _ToolTip = string.Empty;
        private SuperToolTip _SuperTip;
        private bool _IsDefaultButton;

        internal event EventHandler Changed;

        public EditorButton()
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            _Kind = kind;
        }

        public EditorButton(ButtonPredefines kind, Image image) : this(kind)
        {
            _Image = image;
        }

        public EditorButton(ButtonPredefines kind, Image image, SuperToolTip superTip) : this(kind, image)
        {
            _SuperTip = superTip;
        }

        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image)
            : this(kind, image)
        {
            _Caption = caption ?? string.Empty;
            _Width = width;
            _Enabled = enabled;
            _Visible = visible;
            _IsLeft = isLeft;
        }

        public ButtonPredefines Kind { get { return _Kind; } set { _Kind = value; OnChanged(); } }
        public string Caption { get { return _Caption; } set { _Caption = value ?? string.Empty; OnChanged(); } }
        public Image Image { get { return _Image; } set { _Image = value; OnChanged(); } }
        public object Tag { get { return _Tag; } set { _Tag = value; } }
        public bool Enabled { get { return _Enabled; } set { _Enabled = value; OnChanged(); } }
        public bool Visible { get { return _Visible; } set { _Visible = value; OnChanged(); } }
        public bool IsLeft { get { return _IsLeft; } set { _IsLeft = value; OnChanged(); } }

        /// <summary>
        /// Width in pixels; -1 sizes the button to its glyph.
        /// </summary>
        public int Width { get { return _Width; } set { _Width = value; OnChanged(); } }

        public string ToolTip { get { return _ToolTip; } set { _ToolTip = value ?? string.Empty; } }
        public SuperToolTip SuperTip { get { return _SuperTip; } set { _SuperTip = value; } }

        /// <summary>
        /// The button that opens the popup of a popup editor.
        /// </summary>
        public bool IsDefaultButton { get { return _IsDefaultButton; } set { _IsDefaultButton = value; } }

        /// <summary>
        /// The tooltip text: the super tooltip if there is one, else ToolTip.
        /// </summary>
        public string GetToolTipText()
        {
            if (_SuperTip != null && !_SuperTip.IsEmpty)
                return _SuperTip.ToString();
            return _ToolTip;
        }

        public void Assign(EditorButton source)
        {
            _Kind = source._Kind;
            _Caption = source._Caption;
            _Image = source._Image;
            _Tag = source._Tag;
            _Enabled = source._Enabled;
            _Visible = source._Visible;
            _IsLeft = source._IsLeft;
            _Width = source._Width;
            _ToolTip = source._ToolTip;
            _SuperTip = source._SuperTip;
            _IsDefaultButton = source._IsDefaultButton;
            OnChanged();
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The buttons of a button editor; every change is reported so the editor redraws.
    /// </summary>
    public class EditorButtonCollection : IEnumerable<EditorButton>
    {
        private readonly List<EditorButton> _Buttons = new List<EditorButton>();

        public event EventHandler CollectionChanged;

        public int Count { get { return _Buttons.Count; } }

        public EditorButton this[int index] { get { return _Buttons[index]; } }

        public int Add(EditorButton button)
        {
            if (button == null)
                return -1;
            _Buttons.Add(button);
            button.Changed += OnButtonChanged;
            OnCollectionChanged();
            return _Buttons.Count - 1;
        }

        public void AddRange(EditorButton[] buttons)
        {
            if (buttons == null)
                return;
            foreach (EditorButton button in buttons)
            {
                if (button == null)
                    continue;
                _Buttons.Add(button);
                button.Changed += OnButtonChanged;
            }
            OnCollectionChanged();
        }

        public void Insert(int index, EditorButton button)
        {
            _Buttons.Insert(index, button);
            button.Changed += OnButtonChanged;
            OnCollectionChanged();
        }

        public void Remove(EditorButton button)
        {
            if (_Buttons.Remove(button))
            {
                button.Changed -= OnButtonChanged;
                OnCollectionChanged();
            }
        }

        public void RemoveAt(int index)
        {
            Remove(_Buttons[index]);
        }

        public void Clear()
        {
            foreach (EditorButton button in _Buttons)
                button.Changed -= OnButtonChanged;
            _Buttons.Clear();
            OnCollectionChanged();
        }

        public int IndexOf(EditorButton button)
        {
            return _Buttons.IndexOf(button);
        }

        public bool Contains(EditorButton button)
        {
            return _Buttons.Contains(button);
        }

        /// <summary>
        /// Replaces the buttons with copies of the source's buttons.
        /// </summary>
        public void Assign(EditorButtonCollection source)
        {
            foreach (EditorButton button in _Buttons)
                button.Changed -= OnButtonChanged;
            _Buttons.Clear();
            foreach (EditorButton sourceButton in source._Buttons)
            {
                EditorButton copy = new EditorButton();
                copy.Assign(sourceButton);
                copy.Changed += OnButtonChanged;
                _Buttons.Add(copy);
            }
            OnCollectionChanged();
        }

        public IEnumerator<EditorButton> GetEnumerator()
        {
            return _Buttons.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Buttons.GetEnumerator();
        }

        private void OnButtonChanged(object sender, EventArgs e)
        {
            OnCollectionChanged();
        }

        private void OnCollectionChanged()
        {
            EventHandler handler = CollectionChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
