// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. ButtonEdit is a TextEdit (a hosted System.Windows.Forms.TextBox) with a row of
// buttons drawn beside the text by ButtonRenderer; a click reaches OnClickButton.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ButtonEdit : TextEdit
    {
        private readonly List<KeyValuePair<EditorButton, Rectangle>> _ButtonBounds = new List<KeyValuePair<EditorButton, Rectangle>>();
        private EditorButton _HotButton;
        private EditorButton _PressedButton;
        private ToolTip _ButtonToolTip;
        private string _ShownToolTip;

        public ButtonEdit()
        {
        }

        public override string EditorTypeName
        {
            get { return "ButtonEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemButtonEdit Properties
        {
            get { return base.Properties as RepositoryItemButtonEdit; }
        }

        protected override bool IsTextEditable
        {
            get { return Properties == null || Properties.TextEditStyle == TextEditStyles.Standard; }
        }

        protected override bool IsTextVisible
        {
            get { return Properties == null || Properties.TextEditStyle != TextEditStyles.HideTextEditor; }
        }

        #region Button layout and painting

        private void CalcButtons()
        {
            _ButtonBounds.Clear();
            RepositoryItemButtonEdit properties = Properties;
            if (properties == null)
                return;
            Rectangle content = ContentBounds;
            int right = content.Right;
            int left = content.Left;
            foreach (EditorButton button in properties.Buttons)
            {
                if (!button.Visible)
                    continue;
                int width = EditorButtonPainter.GetButtonWidth(button, content.Height);
                Rectangle bounds;
                if (button.IsLeft)
                {
                    bounds = new Rectangle(left, content.Top, width, content.Height);
                    left += width;
                }
                else
                {
                    bounds = new Rectangle(right - width, content.Top, width, content.Height);
                    right -= width;
                }
                _ButtonBounds.Add(new KeyValuePair<EditorButton, Rectangle>(button, bounds));
            }
        }

        protected override Rectangle GetTextBounds()
        {
            CalcButtons();
            Rectangle content = ContentBounds;
            int left = content.Left;
            int right = content.Right;
            foreach (KeyValuePair<EditorButton, Rectangle> pair in _ButtonBounds)
            {
                if (pair.Key.IsLeft)
                    left = Math.Max(left, pair.Value.Right);
                else
                    right = Math.Min(right, pair.Value.Left);
            }
            return new Rectangle(left, content.Top, Math.Max(0, right - left), content.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            CalcButtons();
            foreach (KeyValuePair<EditorButton, Rectangle> pair in _ButtonBounds)
            {
                EditorButton button = pair.Key;
                ObjectState state = !button.Enabled || !Enabled ? ObjectState.Disabled
                    : button == _PressedButton ? ObjectState.Pressed
                    : button == _HotButton ? ObjectState.Hot : ObjectState.Normal;
                EditorButtonPainter.DrawButton(e.Graphics, pair.Value, button, state);
            }
        }

        /// <summary>
        /// The button under a point of the control, or null.
        /// </summary>
        public EditorButton GetButtonAt(Point point)
        {
            CalcButtons();
            foreach (KeyValuePair<EditorButton, Rectangle> pair in _ButtonBounds)
            {
                if (pair.Value.Contains(point))
                    return pair.Key;
            }
            return null;
        }

        private Rectangle GetButtonBounds(EditorButton button)
        {
            foreach (KeyValuePair<EditorButton, Rectangle> pair in _ButtonBounds)
            {
                if (pair.Key == button)
                    return pair.Value;
            }
            return Rectangle.Empty;
        }

        #endregion

        #region Mouse

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            EditorButton hot = GetButtonAt(e.Location);
            if (hot != _HotButton)
            {
                _HotButton = hot;
                Invalidate();
                ShowButtonToolTip(hot);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (_HotButton != null)
            {
                _HotButton = null;
                Invalidate();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            EditorButton button = GetButtonAt(e.Location);
            if (button == null)
            {
                OnTextAreaMouseDown();
                return;
            }
            if (!ContainsFocus && MaskBox != null && MaskBox.CanFocus)
                MaskBox.Focus();
            if (!button.Enabled || !Enabled)
                return;
            _PressedButton = button;
            Invalidate();
            Properties.RaiseButtonPressed(this, new ButtonPressedEventArgs(button));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            EditorButton pressed = _PressedButton;
            _PressedButton = null;
            Invalidate();
            if (pressed != null && GetButtonAt(e.Location) == pressed)
                OnClickButton(new EditorButtonObjectInfoArgs(pressed, GetButtonBounds(pressed), ObjectState.Pressed));
        }

        /// <summary>
        /// A press on the text part (not on a button).
        /// </summary>
        protected virtual void OnTextAreaMouseDown()
        {
        }

        private void ShowButtonToolTip(EditorButton button)
        {
            string text = button == null ? string.Empty : button.GetToolTipText();
            if (_ButtonToolTip == null)
            {
                if (string.IsNullOrEmpty(text))
                    return;
                _ButtonToolTip = new ToolTip();
            }
            if (text == _ShownToolTip)
                return;
            _ShownToolTip = text;
            _ButtonToolTip.SetToolTip(this, text);
        }

        #endregion

        /// <summary>
        /// A button was clicked: raises Properties.ButtonClick with it.
        /// </summary>
        protected virtual void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            Properties.RaiseButtonClick(this, new ButtonPressedEventArgs(buttonInfo.Button));
        }

        /// <summary>
        /// Clicks a button from code.
        /// </summary>
        public void PerformClick(EditorButton button)
        {
            if (button != null)
                OnClickButton(new EditorButtonObjectInfoArgs(button, GetButtonBounds(button), ObjectState.Normal));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Properties == null || Properties.Buttons.Count == 0)
                return;
            // Ctrl+Enter clicks the first button, as a keyboard way to reach it.
            if (e.KeyCode == Keys.Enter && e.Control && !(this is PopupBaseEdit))
            {
                PerformClick(Properties.Buttons[0]);
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _ButtonToolTip != null)
            {
                _ButtonToolTip.Dispose();
                _ButtonToolTip = null;
            }
            base.Dispose(disposing);
        }
    }
}
