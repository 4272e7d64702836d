using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Controls.Core.Common.Managers;
using SyvaRex.Server.Common.Core.Enums;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Common.Presentation.Presenters
{
    /// <summary>
    /// Base of the presenters of the module tables: loads the data transfer objects of one type
    /// (all of them, a page of them, or the children of one parent record) into the table and
    /// handles add, edit, copy and delete of the record behind the selected row.
    /// </summary>
    public abstract class ATablePresenter : APresenter
    {
        protected IReadOnlyTable _View;
        protected IList _DataSource;
        protected Type _DtoType;
        protected OneToManyContext _OneToManyContext;

        protected ATablePresenter(Type dtoType)
        {
            _DtoType = dtoType;
        }

        /// <summary>
        /// A presenter for the children of the record the context names.
        /// </summary>
        protected ATablePresenter(OneToManyContext oneToManyContext)
        {
            _OneToManyContext = oneToManyContext;
            _DtoType = oneToManyContext.DtoCollectionType;
        }

        #region Properties

        public Type DtoType
        {
            get { return _DtoType; }
        }

        /// <summary>
        /// The page size; 0 loads all records at once.
        /// </summary>
        public int RecordsPerPage { get; set; }

        /// <summary>
        /// The entity the data transfer objects of the table stand for.
        /// </summary>
        protected Type EntityType
        {
            get
            {
                Type entityType = EntityUtils.GetInstance().GetOwnerType(_DtoType);
                return entityType ?? _DtoType;
            }
        }

        #endregion

        #region Building and loading

        public void BuildGuiAndInitData(IReadOnlyTable view)
        {
            BuildGuiAndInitData(view, null);
        }

        /// <summary>
        /// Binds the view and fills it: with paging the view builds its pager and the first page
        /// is loaded when the view is shown; otherwise all records are loaded now. The columns
        /// come from the data transfer object type in both cases.
        /// </summary>
        public void BuildGuiAndInitData(IReadOnlyTable view, PropertyInfo[] columns)
        {
            _View = view;

            if (RecordsPerPage > 0 && _OneToManyContext == null && view is IPageable)
            {
                ((IPageable)view).BuildPagingGrid(_DtoType);
            }
            else
            {
                FilterSearchResult result = LoadData();
                _DataSource = result.Results;
                view.InitGrid(_DtoType, _DataSource);
                ShowSummary(result);
            }

            CreateContextMenu();
        }

        /// <summary>
        /// Loads the records again and shows them in the table.
        /// </summary>
        public void RefreshData(IManageableTable view)
        {
            if (RecordsPerPage > 0 && _OneToManyContext == null && view is IPageable)
            {
                IPageable pageable = (IPageable)view;
                FillGuiWithData(null, null, null, 0, RecordsPerPage, pageable.GetClientSortedColumns(_DtoType));
            }
            else
            {
                FilterSearchResult result = LoadData();
                _DataSource = result.Results;
                view.RefreshGridDataSource(_DataSource);
                ShowSummary(result);
            }
            view.IsDirty = false;
        }

        /// <summary>
        /// Loads the page from startItem to endItem of the records that the advanced filter or
        /// else the text search select, sorted by the given columns, into the paging table. The
        /// first page moves the pager back to its start.
        /// </summary>
        public void FillGuiWithData(FilterDescription advancedWhereFilterData, FilterDescription defaultValueFilter,
                                    SearchContext textSearchData, int startItem, int endItem,
                                    ICollection<SortTuple> columnsToSort)
        {
            int maxResults = endItem > startItem ? endItem - startItem : RecordsPerPage;
            FilterSearchResult result;
            if (advancedWhereFilterData != null)
            {
                result = Remote.GetInstance().LoadAdvancedFilterPageDtos(_DtoType, advancedWhereFilterData, defaultValueFilter,
                                                                          startItem, maxResults, columnsToSort);
            }
            else if (textSearchData != null)
            {
                result = Remote.GetInstance().LoadTextSearchPageDtosByClientSort(_DtoType, textSearchData, defaultValueFilter,
                                                                                  startItem, maxResults, columnsToSort);
            }
            else
            {
                result = Remote.GetInstance().LoadPageDtos(_DtoType, defaultValueFilter, startItem, maxResults, columnsToSort);
            }

            _DataSource = result.Results;
            IPageable pageable = (IPageable)_View;
            if (startItem == 0)
            {
                pageable.FillPagingGridWithDataAndReset(_DtoType, _DataSource, result.Count, RecordsPerPage);
            }
            else
            {
                pageable.FillPagingGridWithData(_DtoType, _DataSource, result.Count, RecordsPerPage);
            }
        }

        private FilterSearchResult LoadData()
        {
            int maxResults = NcApplication.LoggedUserSettings.DefaultMaxNumberOfRecordsToShowInGrid;
            return _OneToManyContext == null
                       ? Remote.GetInstance().LoadDtos(_DtoType, maxResults)
                       : Remote.GetInstance().LoadDtosOnOneToMany(_OneToManyContext, maxResults);
        }

        /// <summary>
        /// Shows the number of records on the table's status line, or that there were too many
        /// to show them all.
        /// </summary>
        private void ShowSummary(FilterSearchResult result)
        {
            ISummaryMessageShowable summaryView = _View as ISummaryMessageShowable;
            if (summaryView == null)
            {
                return;
            }

            if (result.TooManyResults)
            {
                summaryView.ShowSummaryMessage(LocalizationManager.GetLocalizedText(NcResx.SummaryMessageTooManyResults));
            }
            else
            {
                summaryView.ShowSummaryMessage(LocalizationManager.GetLocalizedText(NcResx.SummaryMessageNumberOfRecords) +
                                               ": " + (result.Results == null ? 0 : result.Results.Count));
            }
        }

        /// <summary>
        /// Adds the table's context menu entries; the base adds none.
        /// </summary>
        protected virtual void CreateContextMenu()
        {
        }

        #endregion

        #region Subscriptions

        /// <summary>
        /// The events every managed table raises besides add, edit and delete: the searches of
        /// its filter, and preview, print and export.
        /// </summary>
        protected void SubscribeToCommonTableViewEvents()
        {
            if (_View is IWindowsModuleTable)
            {
                IWindowsModuleTable table = (IWindowsModuleTable)_View;
                table.RaiseRefreshDataOnTextSearch += OnRefreshDataOnTextSearch;
                table.RaiseRefreshDataOnAdvancedWhereFilterSearch += OnRefreshDataOnAdvancedWhereFilterSearch;
            }
            // Preview, print and export of the record toolbar act on the table itself.
            if (_View is IPrintable)
            {
                ((IPrintable)_View).RaisePreview += OnPreview;
                ((IPrintable)_View).RaisePrint += OnPrint;
            }
            if (_View is IOfficeExportable)
            {
                ((IOfficeExportable)_View).RaiseExport += OnExport;
            }
        }

        private void OnPreview(object sender, EventArgs e)
        {
            ((IPrintable)_View).Preview(_DtoType.Name);
        }

        private void OnPrint(object sender, EventArgs e)
        {
            ((IPrintable)_View).Print(_DtoType.Name);
        }

        private void OnExport(object sender, EventArgs e)
        {
            ((IOfficeExportable)_View).Export(_DtoType.Name);
        }

        private void OnRefreshDataOnTextSearch(object sender, EventArgs e)
        {
            SearchContext searchContext = (SearchContext)e;
            ExecuteSafe(() =>
            {
                if (RecordsPerPage > 0 && _OneToManyContext == null)
                {
                    FillGuiWithData(null, null, searchContext, 0, RecordsPerPage,
                                    ((IPageable)_View).GetClientSortedColumns(_DtoType));
                    return;
                }
                FilterSearchResult result = _OneToManyContext == null
                                                ? Remote.GetInstance().LoadTextSearchDtos(_DtoType, searchContext,
                                                      NcApplication.LoggedUserSettings.DefaultMaxNumberOfRecordsToShowInGrid)
                                                : Remote.GetInstance().LoadTextSearchDtosOnOneToMany(_DtoType, searchContext,
                                                      _OneToManyContext);
                ShowResult(result);
            });
        }

        private void OnRefreshDataOnAdvancedWhereFilterSearch(object sender, EventArgs e)
        {
            FilterDescription filterDescription = (FilterDescription)e;
            ExecuteSafe(() =>
            {
                if (RecordsPerPage > 0 && _OneToManyContext == null)
                {
                    FillGuiWithData(filterDescription, null, null, 0, RecordsPerPage,
                                    ((IPageable)_View).GetClientSortedColumns(_DtoType));
                    return;
                }
                FilterSearchResult result = _OneToManyContext == null
                                                ? Remote.GetInstance().LoadAdvancedFilterDtos(_DtoType, filterDescription,
                                                      NcApplication.LoggedUserSettings.DefaultMaxNumberOfRecordsToShowInGrid)
                                                : Remote.GetInstance().LoadAdvancedFilterDtosOnOneToMany(_DtoType, filterDescription,
                                                      _OneToManyContext);
                ShowResult(result);
            });
        }

        private void ShowResult(FilterSearchResult result)
        {
            _DataSource = result.Results;
            ((IManageableTable)_View).RefreshGridDataSource(_DataSource);
            ShowSummary(result);
            if (result.TooManyResults && _View is IMessageShowableComponent)
            {
                ((IMessageShowableComponent)_View).ShowInformationMessage(
                    LocalizationManager.GetLocalizedText(NcResx.MsgToManyRecords),
                    LocalizationManager.GetLocalizedText(NcResx.Information));
            }
        }

        /// <summary>
        /// Shows the children of the record that a context menu entry of the table names.
        /// </summary>
        protected void HandleAfterContextMenuItemClick(OneToManyContext oneToManyContext)
        {
            object parentId = ((ISelectableTable)_View).GetSelectedObjectId(EntityType);
            if (parentId == null)
            {
                return;
            }
            oneToManyContext.ParentId = parentId;
            ((IWindowsModuleTable)_View).ShowChildModule(oneToManyContext);
        }

        #endregion

        #region Record operations

        /// <summary>
        /// The id of the selected record, or null after telling the user to select one.
        /// </summary>
        private object GetSelectedIdOrTell(string messageKey)
        {
            object id = ((ISelectableTable)_View).GetSelectedObjectId(EntityType);
            if (id == null && _View is IMessageShowableComponent)
            {
                ((IMessageShowableComponent)_View).ShowInformationMessage(
                    LocalizationManager.GetLocalizedText(messageKey),
                    LocalizationManager.GetLocalizedText(NcResx.Information));
            }
            return id;
        }

        protected virtual void Add()
        {
            ((IManageableTable)_View).ShowManageDataForm(EntityType, null, CoreEnums.ManageRecordMode.Add);
        }

        protected virtual void Edit()
        {
            object id = GetSelectedIdOrTell(NcResx.SelectItemBeforeEdit);
            if (id != null)
            {
                ((IManageableTable)_View).ShowManageDataForm(EntityType, id, CoreEnums.ManageRecordMode.Edit);
            }
        }

        protected virtual void CopyRecord()
        {
            object id = GetSelectedIdOrTell(NcResx.SelectItemBeforeEdit);
            if (id != null)
            {
                ((IManageableTable)_View).ShowManageDataForm(EntityType, id, CoreEnums.ManageRecordMode.Copy);
            }
        }

        protected virtual void Delete()
        {
            DeleteRecord();
        }

        /// <summary>
        /// Deletes the selected record after the user confirmed it and removes its row.
        /// </summary>
        protected virtual void DeleteRecord()
        {
            object id = GetSelectedIdOrTell(NcResx.SelectItemBeforeDelete);
            if (id == null)
            {
                return;
            }

            DeleteManager deleteManager = new DeleteManager();
            bool deleted = deleteManager.Delete(id, EntityType,
                                                ((IMessageShowableComponent)_View).ShowYesNoMessageBox);
            if (deleted)
            {
                ((IWindowsModuleTable)_View).RemoveDataGridViewRow();
            }
        }

        #endregion
    }
}
