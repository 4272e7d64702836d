/*
 * Combines ten inherited table and component interfaces into one contract for a Windows module
 * table. It adds events for copy, refresh on text search, and switching between the one-to-many,
 * groupable and plain table views, plus members for one-to-many child modules and grid row and
 * column clearing.
 */
using System;
using System.Windows.Forms;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Client.Common.Core.Controls
{
    public interface IWindowsModuleTable : IManageableFilterableTable, IManageableTable, ISelectableTable, IReadOnlyTable,
                                           IMessageShowableComponent, ISummaryMessageShowable, IOfficeExportable,
                                           IPrintable, ISplashEnabledComponent, IGroupableTable
    {
        event EventHandler RaiseCopy;
        event EventHandler RaiseRefreshDataOnTextSearch;
        event EventHandler RaiseShowOneToManyCollectionTable;
        event EventHandler RaiseShowGroupableTableView;
        event EventHandler RaiseShowTableView;
        /// <summary>
        /// Returns the MenuItem built from the given text and additionalData, so the caller can
        /// keep it.
        /// </summary>
        MenuItem AddContextMenuOneToManyItem(string text, object additionalData);
        void ShowChildModule(OneToManyContext data);
        void RemoveDataGridViewRow();
        void ClearGridColumnsWithRootPropertyFilters();
    }
}
