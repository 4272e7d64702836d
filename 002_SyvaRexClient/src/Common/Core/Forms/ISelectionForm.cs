/*
 * Selection dialog contract built on INcForm. UpdateView fills it with a list, a multi-select flag
 * and the entity type, and UpdateParentWithSelectionResult passes the result to the parent;
 * confirm, closing and parent-update events go alongside.
 */
using System;
using System.Collections;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Client.Common.Core.Forms
{
    public interface ISelectionForm : INcForm
    {
         event EventHandler RaiseConfirm;
        event EventHandler RaiseFormClosing;
         event NcDelegates.UpdateParentOfSelectionForm RaiseUpdateParentOfSelectionForm;
         void UpdateView(IList dataSource, bool isMultiSelect, Type entityType);
         void UpdateParentWithSelectionResult();
    }
}
