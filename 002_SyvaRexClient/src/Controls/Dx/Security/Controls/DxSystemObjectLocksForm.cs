using System;
using SyvaRex.Client.Common.NcDelegates;
using SyvaRex.Client.Controls.Dx.Core.Forms;

namespace SyvaRex.Client.Controls.Core.Security.Controls
{
    /// <summary>
    /// The record locks module: which user holds the edit lock of which record since when.
    /// Locks come and go with the edit forms, so the list can be refreshed, searched, printed
    /// and exported, and a lock that was left behind can be deleted, which releases it; locks are
    /// never added or edited here.
    /// </summary>
    public class DxSystemObjectLocksForm : DxGenericTableForm
    {
        public DxSystemObjectLocksForm()
        {
        }

        public DxSystemObjectLocksForm(Type dtoDataType)
            : base(dtoDataType)
        {
        }

        public DxSystemObjectLocksForm(Type dtoDataType, bool registerActions, int recordsPerPage)
            : base(dtoDataType, registerActions, recordsPerPage)
        {
        }

        protected override void RegisterActions()
        {
            if (_RegisterActions)
            {
                _ActionsManager.AddSupportedAction("RefreshData", RefreshData);
                _ActionsManager.AddSupportedAction("DeleteRecord", DeleteRecord);
                _ActionsManager.AddSupportedAction("Preview", PreviewGrid);
                _ActionsManager.AddSupportedAction("Print", PrintGrid);
                _ActionsManager.AddSupportedAction("Export", ExportGrid);
                _ActionsManager.AddSupportedAction("ResetGridLayout", new ActionModuleHandler(ResetGridLayout));
            }
        }
    }
}
