using System;
using System.Collections;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Server.Common.Core.Enums;

namespace SyvaRex.Client.Common.Core.Controls
{
    /// <summary>
    /// A table whose records are added, edited, deleted and reloaded through its presenter.
    /// </summary>
    public interface IManageableTable
    {
        event EventHandler RaiseAdd;

        event EventHandler RaiseEdit;

        event EventHandler RaiseDelete;

        event EventHandler RaiseRefreshData;

        event NcGridControlDoubleClickEventHandler OnTableDoubleClick;

        /// <summary>
        /// True when the records shown may no longer match the server's.
        /// </summary>
        bool IsDirty { get; set; }

        void RefreshGridDataSource(IList dataSource);

        /// <summary>
        /// Opens the edit form of the entity to add, edit or copy the record with the id.
        /// </summary>
        void ShowManageDataForm(Type entityType, object id, CoreEnums.ManageRecordMode manageRecordMode);
    }
}
