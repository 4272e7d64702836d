/*
 * Filterable table contract. It returns the selected, previous and next object ids, plus its data
 * type, a settable title and a read-only data source. It lets the grid be initialised and
 * refreshed, extracts text search and advanced filter data, and shows summary messages. The
 * double-click event can be detached and reattached through RemoveDoubleClickEvent and
 * AddDoubleClickEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Client.Common.Core.ValueObjects;

namespace SyvaRex.Client.Common.Presentation.UserControls
{
    public interface IFilterableTable
    {        
        object GetSelectedObjectId();
        object GetSelectedObjectId(string propertyName);
        object GetPreviousObjectId();
        object GetNextObjectId();       
        Type DataType { get; }                
        string Title { get; set; }      
        IList DataSource { get;}
        void InitGrid(Type dtoType, IList list);              
        void RefreshGridDataSource(IList dataSource);
        void ShowSummaryMessage(string message);
        void RemoveDataGridViewRow();
        SearchContext ExtractTextSearchData();
        FilterDescription ExtractAdvancedWhereFilterData(Type entityType);         
        object GetSelectedManyToManyObjectId();
        void RemoveDoubleClickEvent();
        void AddDoubleClickEvent();
    }
}
