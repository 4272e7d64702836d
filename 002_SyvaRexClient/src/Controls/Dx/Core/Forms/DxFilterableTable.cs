/*
 * Hosts a grid table produced by a factory inside a DevExpress user control, with a bold title
 * label above it and a filter panel that auto-hides on the right. Nearly every public member
 * forwards to the table in _Table, and the grid's focus, menu, selection and double-click events
 * are raised again as this control's own events. Whenever the grid is rebound or its view
 * switched, the column layout is saved to the table's XML file beforehand and restored afterwards.
 * The filter control is created on the first ShowFilter call, which needs the grid already
 * initialised so that DataType is known. Its refresh requests become RaiseSimpleSearch or
 * RaiseAdvancedSearch only after the table's search type has been set. For in-grid text search,
 * items are boxed int row indices that run from 0 to RowCount - 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using log4net;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.Core.Find;
using SyvaRex.Client.Common.Presentation.Actions;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Client.Controls.Core.Core.Controls;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Common.Core.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    public partial class DxFilterableTable : XtraUserControl, ISearchable, IFilterableTable
    {
        #region Fields

        /// <summary>
        /// Page size passed to the table in CreateTable; only the three-argument constructor
        /// assigns it, so the other constructors leave it at 0.
        /// </summary>
        private readonly int _RecordsPerPage;

        /// <summary>
        /// Created only when Parent implements ISearchable at setup time, and otherwise stays null.
        /// </summary>
        private SearchManager _SearchManager;

        /// <summary>
        /// Assigned in CreateTable; later calls cast it to NcXtraGrid to reach the grid control and
        /// view, so the factory must return that type.
        /// </summary>
        protected ITableComponent _Table;

        /// <summary>
        /// Stays null until ShowFilter runs, and the Extract... and RefreshFilterCollectionsData
        /// calls dereference it.
        /// </summary>
        private IWindowsFilter _Filter;

        private static readonly ILog Log = LogManager.GetLogger(typeof(DxFilterableTable));

        protected String _Title;

        #endregion

        #region Events

        /// <summary>
        /// Raised by RaiseSyvaRexGridControlDoubleClickReceived once it has subscribed to the
        /// table's double-click event.
        /// </summary>
        public event NcGridControlDoubleClickEventHandler OnTableDoubleClick;
        /// <summary>
        /// Must have a subscriber before the advanced filter asks for a refresh, because the
        /// handler throws when none is attached.
        /// </summary>
        public event EventHandler RaiseAdvancedSearch;
        /// <summary>
        /// Must have a subscriber before the text filter asks for a refresh, because the handler
        /// throws when none is attached.
        /// </summary>
        public event EventHandler RaiseSimpleSearch;
        public event EventHandler RaiseSelectionChanged;
        public event EventHandler RaiseGridControlGotFocus;
        public event GridMenuEventHandler RaiseGridViewShowGridMenu;
        public event GridPagingControl.RaiseFilterablePageChangedEventHandler RaiseFilterablePageChanged;


        #endregion


        #region Constructors

        /// <summary>
        /// Sets no parent and registers no actions, double-click handler or search manager, and the
        /// table gets a page size of 0.
        /// </summary>
        public DxFilterableTable()
        {
            InitializeComponent();
            CreateTable();

            _TitleLabel.BackColor = Color.Transparent;
            _TitleLabel.BorderStyle = BorderStyles.NoBorder;


        }

        /// <summary>
        /// Chains to the three-argument constructor with actions registered and a page size of 0,
        /// then binds the list and shows or hides the filter.
        /// </summary>
        public DxFilterableTable(Control parent, Type typeToShowInGrid, ICollection list, bool filterVisible, Type entityType)
            : this(parent, true, 0)
        {
            InitFilterableTable(typeToShowInGrid, list, filterVisible, entityType);
        }

        /// <summary>
        /// _RecordsPerPage is assigned before CreateTable because CreateTable copies it into the
        /// table.
        /// </summary>
        public DxFilterableTable(Control parent, bool registerActions, int recordsPerPage)
        {
            _RecordsPerPage = recordsPerPage;
            InitializeComponent();
            // Any exception from these steps is written to the console and not rethrown, so
            // construction finishes even if the later steps did not run.
            try
            {
                CreateTable();
                // Parent is set before InitNcModuleGridForm because that method checks whether
                // Parent is ISearchable.
                Parent = parent;
                InitNcModuleGridForm(registerActions);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        #endregion

        #region public Methods
        public bool _RegisterActions = true;

        #endregion

        #region Virtual methods

        protected virtual void CreateTable()
        {
            // Runs after InitializeComponent, since the table is added to _Panel1, which must
            // already exist.
            _Table = ANcFactory.Instance().CreateTable();

            _Table.RecordsPerPage = _RecordsPerPage;
            _Table.Dock = DockStyle.Fill;
            _Panel1.Controls.Add((Control)_Table);
            ((NcXtraGrid)_Table).GridControl.GotFocus += OnGridControlGotFocus;
            ((NcXtraGrid)_Table).RaisePageChanged += OnRaisePageChanged;
            ((NcXtraGrid)_Table).GridView.ShowGridMenu += OnGridViewShowGridMenu;
        }

        /// <summary>
        /// Raises RaiseGridViewShowGridMenu with the grid view's own sender and arguments, and does
        /// nothing when no handler is attached.
        /// </summary>
        void OnGridViewShowGridMenu(object sender, GridMenuEventArgs e)
        {
            if (RaiseGridViewShowGridMenu != null)
                RaiseGridViewShowGridMenu(sender, e);
        }

        /// <summary>
        /// Forwards the grid control's GotFocus only when a subscriber exists.
        /// </summary>
        private void OnGridControlGotFocus(object sender, EventArgs e)
        {
            if (RaiseGridControlGotFocus != null)
                RaiseGridControlGotFocus(sender, e);
        }

        #endregion

        public void InitFilterableTable(Type typeToShowInGrid, ICollection list, bool filterVisible, Type entityType)
        {
            // The grid is bound first because ShowFilter reads DataType from the table.
            InitGrid(typeToShowInGrid, (IList)list);
            // The title comes from localizing the displayed type's class name.
            _TitleLabel.Text = (LocalizationManager.GetLocalizedText(typeToShowInGrid.Name));

            // When the filter is not wanted, both the panel and its auto-hide strip are hidden.
            if (filterVisible)
                ShowFilter(entityType, _TitleLabel.Text);

            else
                FilterVisible(false);
        }

        private void InitNcModuleGridForm(bool registerActions)
        {
            // Uses the virtual GetTitle, so a subclass can change the title without touching
            // setup.
            _TitleLabel.Text = GetTitle();
            if (registerActions)
            {
                AddContextMenuAndItems();

                // Subscribing here as well as in AddDoubleClickEvent adds the handler twice, so
                // each double click would be raised twice.
                _Table.RaiseNcGridControlDoubleClick += RaiseSyvaRexGridControlDoubleClickReceived;
                _Table.AddCellMouseDownEventHandler();
                _Table.AddSelectionChangedEventHandler(OnSelectionChanged);
            }

            //register search only if table is the main one in some form, not when table is used as filter control
            if (Parent is ISearchable)
                _SearchManager = new SearchManager((ISearchable)Parent);
        }

        /// <summary>
        /// Forwards the table's selection change only when a subscriber exists.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (RaiseSelectionChanged != null)
                RaiseSelectionChanged(sender, e);
        }

        /// <summary>
        /// Hides the auto-hide container as well as the panel, so no collapsed tab stays visible on
        /// the right edge.
        /// </summary>
        public void FilterVisible(bool isVisible)
        {
            _SearchFilterPanel.Visible = isVisible;
            hideContainerRight.Visible = isVisible;
        }

        public virtual void RaiseSyvaRexGridControlDoubleClickReceived(object sender, EventArgs e)
        {
            if (OnTableDoubleClick != null)
                OnTableDoubleClick(sender, e);
        }

        #region IModuleForm methods

        public override ContextMenu ContextMenu
        {
            get
            {
                // Created on first read, so the getter never returns null and the menu starts with
                // no items.
                if (base.ContextMenu == null)
                {
                    var menu = new ContextMenu();
                    base.ContextMenu = menu;
                }

                return base.ContextMenu;
            }
            set
            {
                base.ContextMenu = value;
            }
        }

        public void AddContextMenuAndItems()
        {
        }

        protected virtual string GetTitle()
        {
            return LocalizationManager.GetLocalizedText("Table");
        }

        /// <summary>
        /// The base implementation accepts every export type.
        /// </summary>
        protected virtual Boolean IsExportTypeSupported(EnumSystem.ExportType exportType)
        {
            return true;
        }

        /// <summary>
        /// Exports to file type
        /// </summary>
        protected virtual void DoExport(EnumSystem.ExportType exportType, String aFileName)
        {
        }

        /// <summary>
        /// Returns boolen default True , i.e. the printing popup action is suitable for a module in which it is defined!
        /// </summary>
        protected virtual Boolean HasPrinting
        {
            get { return true; }
        }

        protected virtual void DoPrint()
        {
        }

        protected virtual void DoPreview()
        {

        }

        #endregion

        #region IGenericTabPage methods

        /// <summary>
        /// Get method need for the case the derivad table is on Tab and we need to retrun the specific object contained in the raw instead
        /// </summary>
        /// <returns></returns>
        public IList DataSource
        {
            // Reads the table's current data source each time instead of keeping its own copy.
            get { return _Table.GetDataSource(); }
        }

        public void InitGrid(Type dataType, IList dataSource)
        {
            // The saved layout is applied right after binding, and all groups are then expanded.
            _Table.InitGrid(dataType, dataSource);
            RestoreLayoutFromXml();
        }

        /// <summary>
        /// Create empty grid for pageing
        /// </summary>
        /// <param name="dataType">Type of NcDataSet objects.</param>
        public void BuildPagingGrid(Type dataType)
        {
            // Applies the saved layout to the empty paging grid as soon as it is built.
            _Table.BuildPagingGrid(dataType);
            RestoreLayoutFromXml();
        }

        /// <summary>
        /// Fill empty paging grid with data from source.
        /// </summary>
        public void FillPagingGridWithData(Type dataType, IList dataSource)
        {
            // Leaves the layout alone, unlike InitGrid and BuildPagingGrid.
            _Table.FillPagingGridWithData(dataType, dataSource);
        }

        public void RemoveDataGridViewRow()
        {
            _Table.RemoveDataGridViewRow();
        }
        /// <summary>
        /// Unbinds the grid from current data source, sets new data source and rebinds the grid
        /// </summary>
        public void RefreshGridDataSource(IList dataSource)
        {
            // Saving before the rebind and restoring after it keeps the user's column arrangement
            // across the data change.
            SaveLayoutToXml();
            _Table.RefreshGridDataSource(dataSource);
            RestoreLayoutFromXml();
        }

        /// <summary>
        /// Returns the id of the selected object in the table
        /// </summary>
        /// <returns>Selected object id</returns>
        public object GetSelectedObjectId()
        {
            return _Table.GetSelectedObjectId();
        }

        public object GetSelectedObjectId(string propertyName)
        {
            return _Table.GetSelectedObjectId(propertyName);
        }

        public object GetSelectedManyToManyObjectId()
        {
            return _Table.GetSelectedManyToManyObjectId();
        }

        #region IPageable Members
        public object GetPreviousObjectId()
        {
            return _Table.GetPreviousObjectId();
        }

        public object GetNextObjectId()
        {
            return _Table.GetNextObjectId();
        }
        #endregion

        /// <summary>
        /// Virtual so subclasses can replace the preview; the base passes the title key on to the
        /// table unchanged.
        /// </summary>
        public virtual void Preview(string titleKey)
        {
            _Table.Preview(titleKey);
        }

        public virtual void Print(string titleKey)
        {
            _Table.Print(titleKey);
        }
        public virtual void Export(string titleKey)
        {
            _Table.Export(titleKey);
        }

        public void ShowSummaryMessage(string summaryMessage)
        {
            _Table.ShowSummaryMessage(summaryMessage);
        }

        #endregion

        #region ISearchable Members

        public virtual Form GetComponent()
        {
            // A parent that is not a Form makes this cast throw InvalidCastException.
            return (Form)Parent; //Parent is always form.In the case it is filter the corresponding action for showing filter popup must be enabled
        }

        public void DisableComponentShown()
        {
            _Table.DisableComponentShown();
        }

        public void ShowGenericByRelevanceSearchData(Type dtoType, IList dataList)
        {
            _Table.ShowGenericByRelevanceSearchData(dtoType, dataList);
        }

        public object CurrentItem()
        {
            return _Table.CurrentItem();
        }

        public object PreviousItem(object item)
        {
            // Items are boxed row indices, and row 0 has no predecessor, so it gives null; for
            // example, item 3 gives 2.
            int rowIndex = (int)item;
            return rowIndex == 0 ? null : (object)(rowIndex - 1);
        }

        public object NextItem(object item)
        {
            int rowIndex = (int)item;
            // With RowCount 5, item 3 gives 4, while item 4 gives null because 5 is not below the
            // row count.
            return rowIndex + 1 >= _Table.RowCount ? null : (object)(rowIndex + 1);
        }

        public bool IsSameItem(object item1, object item2)
        {
            int rowIndex1 = (int)item1;
            int rowIndex2 = (int)item2;
            // Compares the unboxed row indices, so two separate boxes of the same int count as the
            // same item.
            return rowIndex1 == rowIndex2;
        }

        public Collection<string> GetTextsToSearch(object item)
        {
            int rowIndex = (int)item;
            Collection<string> textsToSearch = new Collection<string>();
            // Produces one entry per column, with null for a null cell, so the result always holds
            // ColumnsCount entries.
            for (int i = 0; i < _Table.ColumnsCount; i++)
            {
                string text = GetDisplayedTextAt(rowIndex, i);
                textsToSearch.Add(text);
            }
            return textsToSearch;
        }

        private string GetDisplayedTextAt(int row, int col)
        {
            object cellValue = _Table.GetCellValueAt(row, col);
            if (cellValue != null)
                return cellValue.ToString();
            else
                return null;
        }

        public void SelectItem(object item, string searchedText, bool caseSensitive)
        {
            _Table.SelectItem(item, searchedText, caseSensitive);
        }

        public object FirstItem()
        {
            // The first row is always index 0, even when the table is empty.
            return 0;
        }

        public object LastItem()
        {
            // On an empty table this returns -1 while FirstItem still returns 0.
            return _Table.RowCount - 1;
        }
        #endregion

        #region IDirtyMarkable Members

        public bool IsDirty
        {
            // Nothing in this class sets or reads the flag; callers are the only ones who change
            // it.
            get;
            set;
        }

        #endregion

        #region IFilterableTable Members

        public void SaveLayoutToXml()
        {
            // The target file name comes from the table, so saving and restoring always use the
            // same path.
            _Table.SaveLayoutToXml(_Table.GetFileName());
        }

        public void RestoreLayoutFromXml()
        {
            string fileName = _Table.GetFileName();
            // When no saved layout exists the grid keeps its current layout, but its groups are
            // still expanded.
            if (File.Exists(fileName))
                _Table.RestoreLayoutFromXml(fileName);

            ExpandAllGroups();
        }

        public void ResetGridLayout()
        {
            // Hands the layout file name to the table, which handles the reset.
            _Table.ResetGridLayout(_Table.GetFileName());
        }

        public Type DataType
        {
            get
            {
                return _Table.DataType;
            }
        }

        public void ShowFilter(Type entityType, string moduleTitle)
        {
            // Only the first call creates the filter; later calls do nothing, even when given a
            // different entity type or title.
            if (_Filter == null)
            {
                // Parent is cast to ISelectableTable, so the hosting control must implement it
                // before this is called.
                _Filter = new DxFilterControl((ISelectableTable)Parent, DataType, entityType, moduleTitle);
                _SearchFilterPanel.Controls.Add((DxFilterControl)_Filter);
                ((DxFilterControl)_Filter).Dock = DockStyle.Fill;
                _SearchFilterPanel.Text = ((DxFilterControl)_Filter).Text;
                // Text-filter refreshes go through OnRaiseRefreshData, and the advanced filter's
                // refreshes are wired separately on the next line.
                _Filter.RaiseRefreshData += new EventHandler(OnRaiseRefreshData);
                ((IAdvancedWhereWindowsFilter)_Filter.AdvancedFilter).RaiseRefreshData += OnAdvancedFilterSearchRaiseRefreshData;
            }
        }

        private void OnAdvancedFilterSearchRaiseRefreshData(object sender, EventArgs e)
        {
            // Throws InvalidOperationException when no RaiseAdvancedSearch handler exists, instead
            // of ignoring the request.
            if (RaiseAdvancedSearch == null)
                throw new InvalidOperationException("There is no listener for advanced search provided.");

            // Sets the search type before raising the event, so handlers see Advanced when they
            // query the table.
            _Table.FilterSearchType = EnumSystem.FilterSearchType.Advanced;
            RaiseAdvancedSearch(sender, e);
        }

        private void OnRaiseRefreshData(object sender, EventArgs e)
        {
            // Throws InvalidOperationException when no RaiseSimpleSearch handler exists.
            if (RaiseSimpleSearch == null)
                throw new InvalidOperationException("There is no listener for simple text search provided.");

            // Marks the table as text-searched before the handler runs its query.
            _Table.FilterSearchType = EnumSystem.FilterSearchType.Text;
            RaiseSimpleSearch(sender, e);
        }

        /// <summary>
        /// Ignores all three arguments and performs the parameterless reset.
        /// </summary>
        protected virtual void ResetGridLayout(object key, object sender, EventArgs e)
        {
            ResetGridLayout();
        }

        public string Title
        {
            // Reads the label, which the setup methods also write directly, so _Title can differ
            // from this value.
            get { return _TitleLabel.Text; }
            set
            {
                _Title = value;
                _TitleLabel.Text = _Title;
            }
        }

        public SearchContext ExtractTextSearchData()
        {
            // Requires ShowFilter to have run first, because _Filter is null until then.
            return _Filter.ExtractTextSearchData();
        }

        public FilterDescription ExtractAdvancedWhereFilterData(Type entityType)
        {
            return _Filter.ExtractAdvancedWhereFilterData(entityType);
        }


        public void SwitchTableView(IList dataSourceList, bool isGroupableView)
        {
            // Surrounded by save and restore so the layout survives the switch between grouped and
            // plain views.
            SaveLayoutToXml();
            _Table.SwitchTableView(dataSourceList, isGroupableView);
            RestoreLayoutFromXml();
        }

        public bool IsGroupableView
        {
            get
            {
                return _Table.IsGroupableView;
            }
            set
            {
                _Table.IsGroupableView = value;
            }
        }


        public void SetGroupByVisible(ActionsManager actionsManager)
        {
            // Clears the combo through the table first, then shows it only when the table reports
            // the combo as belonging to a groupable view.
            var combo = ClearGroupableCombo(actionsManager);
            // A null combo from the table skips the visibility change.
            if (combo != null)
                combo.Visible = _Table.IsTableGroupableView(combo);
        }

        public ToolStripComboBox ClearGroupableCombo(ActionsManager actionsManager)
        {
            return _Table.ClearGroupableCombo(actionsManager);
        }

        public object GetSelectedObjectIdByRowIndex()
        {
            return _Table.GetSelectedObjectIdByRowIndex();
        }

        public void RefreshFilterCollectionsData(Type entityTypeToRefresh)
        {
            // Like the Extract methods, this needs the filter created by ShowFilter.
            _Filter.RefreshFilterCollectionsData(entityTypeToRefresh);
        }

        public void RemoveDoubleClickEvent()
        {
            // Removes one subscription; if the handler was added twice, one copy remains.
            _Table.RaiseNcGridControlDoubleClick -= RaiseSyvaRexGridControlDoubleClickReceived;
        }

        public void AddDoubleClickEvent()
        {
            // Adds a further subscription each time, so calling this without a prior removal makes
            // double clicks raise OnTableDoubleClick more than once.
            _Table.RaiseNcGridControlDoubleClick += RaiseSyvaRexGridControlDoubleClickReceived;
        }

        public void ClearGridColumnsWithRootPropertyFilters()
        {
            _Table.ClearGridColumnsWithRootPropertyFilters();
        }

        public void GroupBy(IList<string> fieldNames)
        {
            _Table.GroupBy(fieldNames);
        }

        public bool IsGrouped()
        {
            return _Table.IsGrouped();
        }

        public void SelectRow()
        {
            _Table.SelectRow();
        }

        public int MakeRowVisible(IGenericBaseDTO data)
        {
            return _Table.MakeRowVisible(data);
        }

        public void UpdateDataRow(object data)
        {
            _Table.UpdateDataRow(data);
        }

        public void AddDataRow(object data)
        {
            _Table.AddDataRow(data);
        }

        public void BestFitColumns()
        {
            _Table.BestFitColumns();
        }

        public void ShowCheckMarkMultiSelection(bool allowMultiSelect)
        {
            _Table.ShowCheckMarkMultiSelection(allowMultiSelect);
        }

        public void SetDataToSelect(DataView dataView)
        {
            _Table.SetDataToSelect(dataView);
        }

        public IList<int> GetSelectedObjectsIds()
        {
            return _Table.GetSelectedObjectsIds();
        }


        public IList GetSelectedObjects()
        {
            return _Table.GetSelectedObjects();
        }

        public void EnableComponentShown()
        {
            _Table.EnableComponentShown();
        }

        private void OnTablePrint(object sender, EventArgs e)
        {
            // Passes the name of the PREVIEW action key as the title key to the table's preview.
            _Table.Preview(EnumSystem.ActionsKeys.PREVIEW.ToString());
        }

        public void SetGridPagingControl(int count, int itemsPerPage)
        {
            // Forwards the total count and page size to the table, which sets up its paging
            // control.
            _Table.SetGridPagingControl(count, itemsPerPage);
        }

        public ICollection<SortTuple> GetClientSortedColumns(Type dtoType)
        {
            return _Table.GetClientSortedColumns(dtoType);
        }

        public void ResetGridPagingControl(int count, int itemsPerPage)
        {
            _Table.ResetGridPagingControl(count, itemsPerPage);
        }

        public void FilterWhenRootPropertyTextChanged(string rootPropertyName, string text)
        {
            _Table.FilterWhenRootPropertyTextChanged(rootPropertyName, text);
        }

        public IList GetSelectedIds()
        {
            return _Table.GetSelectedIds();
        }

        public void ClearSelection()
        {
            _Table.ClearSelection();
        }

        public void SelectAll()
        {
            _Table.SelectAll();
        }

        /// <summary>
        /// Clears the column filters directly on the grid view, without going through the table
        /// interface.
        /// </summary>
        public void ClearFilters()
        {
            ((NcXtraGrid)_Table).GridView.ClearColumnsFilter();
        }

        public void ClearGrouping()
        {
            ((NcXtraGrid)_Table).GridView.ClearGrouping();
        }

        /// <summary>
        /// Called after every layout restore, so groups open expanded after a rebind or view
        /// switch.
        /// </summary>
        public void ExpandAllGroups()
        {
            ((NcXtraGrid)_Table).GridView.ExpandAllGroups();
        }


        public bool ShowStatusStrip
        {
            get { return _Table.ShowStatusStrip; }
            set { _Table.ShowStatusStrip = value; }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the designer container also disposes the dock manager that was registered
            // with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
