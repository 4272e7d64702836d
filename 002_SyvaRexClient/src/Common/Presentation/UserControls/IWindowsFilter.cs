/*
 * Windows search filter combining text and advanced where extraction. It exposes its advanced
 * filter and raises text search and refresh events. It also clears filters and selection, performs
 * the advanced search button click, refreshes collections for an entity type, and gets the search
 * operator and sets the logical operator.
 */
using System;

namespace SyvaRex.Client.Common.Presentation.UserControls
{
    public interface IWindowsFilter : IFilter, IAdvancedWhereFilterExtractable
    {
        event EventHandler RaiseTextSearch;        
        event EventHandler RaiseRefreshData;
        IAdvancedWhereFilter AdvancedFilter { get;}
        void ClearAdvancedFilter();
        void AdvancedSearchButtonPerformClick();
        void RefreshFilterCollectionsData(Type entityTypeToRefresh);
        void ClearFilterSelection();
        Server.Data.Core.SearchFilter.SearchOperator GetSearchOperator();
        void SetLogicalOperator(bool isOrChecked);
    }
}
