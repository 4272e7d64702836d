// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Event arguments of the editors built on System.Windows.Forms controls.
using System;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Controls
{
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    /// <summary>
    /// A click on one button of a button editor.
    /// </summary>
    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; private set; }
    }

    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

    /// <summary>
    /// A hyperlink editor is about to open its link. Handlers may change EditValue (the link) or
    /// set Handled to stop the editor from starting it.
    /// </summary>
    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue)
        {
            EditValue = editValue;
        }

        public object EditValue { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    /// <summary>
    /// An edit value is about to change; Cancel keeps the old one, NewValue may be replaced.
    /// </summary>
    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }
        public object NewValue { get; set; }
    }

    public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);

    public class ConvertEditValueEventArgs : EventArgs
    {
        public ConvertEditValueEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);

    /// <summary>
    /// A popup closes; AcceptValue tells whether Value becomes the edit value.
    /// </summary>
    public class CloseUpEventArgs : EventArgs
    {
        public CloseUpEventArgs(object value, bool acceptValue)
        {
            Value = value;
            AcceptValue = acceptValue;
        }

        public object Value { get; set; }
        public bool AcceptValue { get; set; }
    }
}
