/*
 * Broad contract for a grid component. It covers data binding and refresh, selection and
 * navigation by object id, find support, printing and export, XML layout persistence, grouping,
 * check-mark multi-select, paging, and filters on root property columns. Read-only properties
 * report row and column counts, the data type and whether advanced or text filters are on.
 * FilterSearchType can only be set.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Enumerations;

using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using System.Collections.Generic;

namespace SyvaRex.Client.Common.Presentation.UserControls
{
    public interface ITableComponent
    {
        /// <summary>
        /// Uses the grid library's own double-click handler type, not EventHandler.
        /// </summary>
        event NcGridControlDoubleClickEventHandler RaiseNcGridControlDoubleClick;        
        int RowCount { get; }
        int ColumnsCount { get; }
        Type DataType { get; }
        bool IsGroupableView { get; set; }
        DockStyle Dock { get; set; }
        bool IsAdvancedFilterOn { get; }
        bool IsTextFilterOn { get; }
        EnumSystem.FilterSearchType FilterSearchType { set; }
        /// <summary>
        /// Page size, readable and writable, used alongside the paging methods further down.
        /// </summary>
        int RecordsPerPage { get; set; }

        IList GetDataSource();
        object GetCellValueAt(int row, int col);
        void SelectItem(Object item, string searchedText, bool caseSensitive);        
        void AddCellMouseDownEventHandler();        
        void AddSelectionChangedEventHandler(EventHandler eventHandler);        
        void InitGrid(Type dtoType, IList dataSource);
        void RemoveDataGridViewRow();
        void RefreshGridDataSource(IList source);        
        object GetSelectedObjectId();
        object GetSelectedObjectId(string propertyName);        
        object GetPreviousObjectId();
        object GetNextObjectId();       
        void Preview(string titleKey);
        void Print(string titleKey);         
        void Export(string fileName);
        void ShowSummaryMessage(string message);        
        object CurrentItem();
        /// <summary>
        /// SaveLayoutToXml, RestoreLayoutFromXml and ResetGridLayout each take a file name;
        /// GetFileName returns a string.
        /// </summary>
        void SaveLayoutToXml(string fileName);
        void RestoreLayoutFromXml(string fileName);
        void ResetGridLayout(string fileName);
        string GetFileName();
        /// <summary>
        /// Returns, as a bool, whether the table is in groupable view, judged against the given
        /// ToolStripComboBox.
        /// </summary>
        bool IsTableGroupableView(ToolStripComboBox control);           
        /// <summary>
        /// Takes an ActionsManager and returns a ToolStripComboBox.
        /// </summary>
        ToolStripComboBox ClearGroupableCombo(ActionsManager manager); 
        object GetSelectedObjectIdByRowIndex();
        /// <summary>
        /// Rebinds to the given list and picks the groupable or plain view from isGroupableView.
        /// </summary>
        void SwitchTableView(IList list, bool isGroupableView);
        object GetSelectedManyToManyObjectId();
        void GroupBy(IList<string> fieldNames);
        bool IsGrouped();
        void SelectRow();
        /// <summary>
        /// Takes a DTO and returns an int for its row.
        /// </summary>
        int MakeRowVisible(Server.Data.Core.DTO.IGenericBaseDTO data);
        void UpdateDataRow(object data);
        void AddDataRow(object data);
        void BestFitColumns();
        void ShowCheckMarkMultiSelection(bool allowMultiSelect);
        void SetDataToSelect(DataView dataView);
        /// <summary>
        /// Three selection readers: ids as ints, ids untyped, and the selected objects themselves.
        /// </summary>
        IList<int> GetSelectedObjectsIds();
        IList GetSelectedIds();
        IList GetSelectedObjects();
        void DisableComponentShown();
        void ShowGenericByRelevanceSearchData(Type dtoType, IList dataList);
        void EnableComponentShown();
        /// <summary>
        /// SetGridPagingControl and ResetGridPagingControl both take a total item count and a page
        /// size.
        /// </summary>
        void SetGridPagingControl(int countOfAllItems, int itemsPerPage);          
        /// <summary>
        /// Returns the client-side column sort state for a DTO type as SortTuple entries.
        /// </summary>
        ICollection<SortTuple> GetClientSortedColumns(Type dtoType);        
        /// <summary>
        /// BuildPagingGrid takes only a type, and FillPagingGridWithData takes a type and a list of
        /// data.
        /// </summary>
        void BuildPagingGrid(System.Type dataType);
        void FillPagingGridWithData(Type dataType, IList dataSource);
        void ResetGridPagingControl(int count, int itemsPerPage);
        /// <summary>
        /// Filters by text on one root property; ClearGridColumnsWithRootPropertyFilters is the
        /// matching clear.
        /// </summary>
        void FilterWhenRootPropertyTextChanged(string rootPropertyName, string text);               
        void ClearSelection();
        void SelectAll();
        void ClearGridColumnsWithRootPropertyFilters();
        bool ShowStatusStrip { get; set; }
    }
}
