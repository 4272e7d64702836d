using System;

namespace SyvaRex.Client.Common.Core.Controls
{
    /// <summary>
    /// A managed table with a filter panel: the advanced filter raises its search, and the lists
    /// of the filter can be reloaded after the records of one entity type changed.
    /// </summary>
    public interface IManageableFilterableTable
    {
        event EventHandler RaiseRefreshDataOnAdvancedWhereFilterSearch;

        void RefreshFilterCollectionsData(Type entityTypeToRefresh);
    }
}
