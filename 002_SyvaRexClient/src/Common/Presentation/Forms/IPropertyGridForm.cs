/*
 * INcForm that raises save and cancel events for the property grid's selected object.
 */
using System;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    public interface IPropertyGridForm : INcForm
    {
        event EventHandler RaiseSavePropertyGridSelectedObject;
        event EventHandler RaiseCancelPropertyGridSelectedObject;
    }
}
