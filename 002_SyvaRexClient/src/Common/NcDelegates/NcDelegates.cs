using System;
using System.Collections;

namespace SyvaRex.Client.Common.NcDelegates
{
    /// <summary>
    /// Hands the objects picked in a selection form back to the form that opened it.
    /// </summary>
    public delegate void UpdateParentOfSelectionForm(IList selectedObjects);

    /// <summary>
    /// A piece of presenter work run through APresenter.Execute or ExecuteSafe.
    /// </summary>
    public delegate void IHandleSafeExecution();

    /// <summary>
    /// Handles a module action: key is the action's name ("AddRecord", "Print", ...), sender and
    /// e come from the toolbar or menu item that was clicked.
    /// </summary>
    public delegate void ActionModuleHandler(object key, object sender, EventArgs e);
}
