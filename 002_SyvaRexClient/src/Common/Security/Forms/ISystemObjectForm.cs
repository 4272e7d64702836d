/*
 * Edit form for one SystemObjectsEntity. UpdateView shows the entity, ValidateInput returns a bool
 * for the input, and ExtractSystemObjectsContextData returns a SystemObjectsContextData. Save,
 * closing and refresh events go alongside a RefreshData method and information messages.
 */
using System;
using SyvaRex.Client.Common.Presentation.Context;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Server.Data.Security.Entity;


namespace SyvaRex.Client.Common.Security.Forms
{
    public interface ISystemObjectForm : INcForm
    {
        event EventHandler RaiseSave;
        event EventHandler RaiseFormClosing;
        event EventHandler RaiseRefreshData;

        void UpdateView(SystemObjectsEntity systemObjectsEntity);
        bool ValidateInput();
        void ShowInformationMessage(string message, string caption);
        SystemObjectsContextData ExtractSystemObjectsContextData();
        void RefreshData();
    }
}
