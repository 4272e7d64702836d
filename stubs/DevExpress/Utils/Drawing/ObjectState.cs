// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. The states map onto the WinForms visual-style states the painters use.
using System;

namespace DevExpress.Utils.Drawing
{
    /// <summary>
    /// The visual state of a painted element (a button of an editor, a link, a header).
    /// </summary>
    [Flags]
    public enum ObjectState
    {
        Normal = 0,
        Hot = 1,
        Pressed = 2,
        Disabled = 4,
        Selected = 8
    }
}
