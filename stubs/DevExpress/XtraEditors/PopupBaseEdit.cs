// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. A popup editor shows its drop-down part (a list, a calendar) in a
// System.Windows.Forms.ToolStripDropDown below the editor.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PopupBaseEdit : ButtonEdit
    {
        private ToolStripDropDown _PopupHost;
        private PopupBaseForm _PopupForm;
        private bool _AcceptOnClose;

        public event EventHandler Popup;
        public event CloseUpEventHandler CloseUp;
        public event EventHandler Closed;

        public override string EditorTypeName
        {
            get { return "PopupBaseEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPopupBase Properties
        {
            get { return base.Properties as RepositoryItemPopupBase; }
        }

        [Browsable(false)]
        public bool IsPopupOpen
        {
            get { return _PopupHost != null && _PopupHost.Visible; }
        }

        /// <summary>
        /// The drop-down part; null for an editor that has none.
        /// </summary>
        protected virtual PopupBaseForm CreatePopupForm()
        {
            return null;
        }

        public virtual void ShowPopup()
        {
            if (IsPopupOpen || Properties == null || Properties.ReadOnly || !Enabled || !IsHandleCreated)
                return;
            CancelEventArgs query = new CancelEventArgs();
            Properties.RaiseQueryPopUp(this, query);
            if (query.Cancel)
                return;
            PopupBaseForm form = CreatePopupForm();
            if (form == null)
                return;
            _PopupForm = form;
            Size size = form.CalcSize(Width, Properties.PopupWidth, Properties.PopupFormSize);
            form.Size = size;
            ToolStripControlHost host = new ToolStripControlHost(form);
            host.AutoSize = false;
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.Size = size;
            ToolStripDropDown dropDown = new ToolStripDropDown();
            dropDown.Padding = Padding.Empty;
            dropDown.AutoSize = true;
            dropDown.Items.Add(host);
            dropDown.Closed += OnPopupHostClosed;
            _PopupHost = dropDown;
            _AcceptOnClose = false;
            dropDown.Show(this, new Point(0, Height));
            form.Focus();
            EventHandler popup = Popup;
            if (popup != null)
                popup(this, EventArgs.Empty);
            Properties.RaisePopup(this, EventArgs.Empty);
        }

        /// <summary>
        /// Closes the drop-down, taking the value chosen there.
        /// </summary>
        public void ClosePopup()
        {
            ClosePopup(true);
        }

        /// <summary>
        /// Closes the drop-down and keeps the old value.
        /// </summary>
        public void CancelPopup()
        {
            ClosePopup(false);
        }

        protected internal void ClosePopup(bool accept)
        {
            if (_PopupHost == null)
                return;
            _AcceptOnClose = accept;
            _PopupHost.Close(ToolStripDropDownCloseReason.ItemClicked);
        }

        private void OnPopupHostClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            ToolStripDropDown host = _PopupHost;
            PopupBaseForm form = _PopupForm;
            _PopupHost = null;
            _PopupForm = null;
            if (host == null || form == null)
                return;
            CloseUpEventArgs args = new CloseUpEventArgs(form.ResultValue, _AcceptOnClose);
            CloseUpEventHandler closeUp = CloseUp;
            if (closeUp != null)
                closeUp(this, args);
            Properties.RaiseCloseUp(this, args);
            if (args.AcceptValue)
                AcceptPopupValue(args.Value);
            EventHandler closed = Closed;
            if (closed != null)
                closed(this, EventArgs.Empty);
            Properties.RaiseClosed(this, EventArgs.Empty);
            // mono's Close leaves the drop-down as the strip that takes keys and clicks
            // (Application.KeyboardCapture): its message loop would reach it disposed.
            typeof(ToolStrip).GetProperty("KeyboardActive", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(host, false, null);
            BeginInvoke(new MethodInvoker(host.Dispose));
            if (MaskBox != null && MaskBox.CanFocus)
                MaskBox.Focus();
        }

        /// <summary>
        /// Takes the value chosen in the drop-down.
        /// </summary>
        protected virtual void AcceptPopupValue(object value)
        {
            EditValue = value;
            SelectAll();
        }

        protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            if (IsPopupButton(buttonInfo.Button))
            {
                if (IsPopupOpen)
                    CancelPopup();
                else
                    ShowPopup();
            }
            base.OnClickButton(buttonInfo);
        }

        /// <summary>
        /// Whether the button opens the drop-down (the default button, or a combo / drop-down button).
        /// </summary>
        protected virtual bool IsPopupButton(EditorButton button)
        {
            return button != null && (button.IsDefaultButton || button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown);
        }

        protected override void OnTextAreaMouseDown()
        {
            base.OnTextAreaMouseDown();
            if (Properties != null && Properties.TextEditStyle == TextEditStyles.DisableTextEditor)
            {
                if (IsPopupOpen)
                    CancelPopup();
                else
                    ShowPopup();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Down && e.Alt) || e.KeyCode == Keys.F4)
            {
                ShowPopup();
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _PopupHost != null)
            {
                _PopupHost.Dispose();
                _PopupHost = null;
            }
            base.Dispose(disposing);
        }
    }
}
