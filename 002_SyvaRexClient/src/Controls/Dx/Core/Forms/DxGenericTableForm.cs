/*
 * Hosts a paged, filterable grid for a DTO type and turns user actions on it into events and
 * presenter calls. Constructors pass the DTO type or a one-to-many context to the base form, build
 * the layout and forward the inner table's double clicks to this form's own OnTableDoubleClick
 * event. InitPresenter creates a GenericTablePresenter from the same type or context. OnLoad and
 * page changes then ask that presenter to fill the grid for an item range, and skip the request
 * when the page size is zero. Registered actions, context menu items and filter searches reach the
 * Raise* events through ExceptionEventHandler, while add, edit and copy open an edit form built
 * from a supplied type or from the factory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Server.Extensions;
using static SyvaRex.Client.Common.NcApplication;
using SyvaRex.Client.Common.NcDelegates;
using SyvaRex.Client.Common.Presentation.Enumerations;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Client.Presenters.Core.Presenters;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Enums;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Common.Core.ValueObjects;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.SystemData.Exceptions;
using NHibernate;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    public partial class DxGenericTableForm : ADxGenericTableForm, IWindowsModuleTable
    {
        /// <summary>
        /// Builds only the layout: no DTO type reaches the base form and table double clicks are
        /// not forwarded.
        /// </summary>
        public DxGenericTableForm()
        {
            InitializeComponent();
        }

        public DxGenericTableForm(Type dtoDataType) : this(dtoDataType, true)
        {
        }

        /// <summary>
        /// Unlike the (Type, bool) overload, this one does not subscribe the filter-on-text-changed
        /// handling, so a grid built with an explicit page size never gets it.
        /// </summary>
        public DxGenericTableForm(Type dtoDataType, bool registerActions, int recordsPerPage) : base(dtoDataType, registerActions, recordsPerPage)
        {
            InitializeComponent();
            _Table.OnTableDoubleClick += RaiseTableDoubleClick;
        }

        /// <summary>
        /// Chains to (Type, true), so layout, double-click forwarding and the text-changed
        /// subscription are all done before the edit form type is stored. ShowManageDataForm later
        /// invokes that type by reflection instead of asking the factory.
        /// </summary>
        public DxGenericTableForm(Type dtoDataType, Type editFormType) : this(dtoDataType, true)
        {
            _EditFormType = editFormType;
        }

        /// <summary>
        /// The edit form type is stored before InitializeComponent. Like the other page-size
        /// overload, it skips the text-changed subscription.
        /// </summary>
        public DxGenericTableForm(Type dtoDataType, bool registerActions, int recordsPerPage, Type editFormType) : base(dtoDataType, registerActions, recordsPerPage)
        {
            _EditFormType = editFormType;
            InitializeComponent();
            _Table.OnTableDoubleClick += RaiseTableDoubleClick;
        }

        public DxGenericTableForm(OneToManyContext data) : this(data, true)
        {
        }

        public DxGenericTableForm(OneToManyContext data, bool registerActions) : base(data, registerActions)
        {
            InitializeComponent();
            _Table.OnTableDoubleClick += RaiseTableDoubleClick;
        }

        /// <summary>
        /// The only constructor that calls SubscribeToApplyFilterWhenTextChanged itself; the (Type)
        /// and (Type, Type) overloads get it by chaining here.
        /// </summary>
        public DxGenericTableForm(Type dtoDataType, bool registerActions) : base(dtoDataType, registerActions)
        {
            InitializeComponent();
            _Table.OnTableDoubleClick += RaiseTableDoubleClick;
            SubscribeToApplyFilterWhenTextChanged(dtoDataType);
        }

        /// <summary>
        /// Returns true as soon as one DTO property maps, through its root property name, to an
        /// entity property carrying ApplyFilterOnTextChangedAttribute. DTO properties without a
        /// root name, or whose root name has no matching entity property, are skipped. Example: if
        /// a DTO property's root name is a property of the entity that carries the attribute, the
        /// loop stops there with true; if no property matches, the result is false.
        /// </summary>
        private static bool ShouldSubscribeOnApplyFilterWhenTextChanged(Type entityType, Type dtoDataType)
        {
            PropertyInfo[] dtoPropertyInfos = dtoDataType.GetProperties();

            foreach (var dtoPropertyInfo in dtoPropertyInfos)
            {
                string rootName = AttributeManager.Instance().RootPropertyNameAttributeValue(dtoDataType, dtoPropertyInfo.Name);

                if (rootName.IsNull()) continue;
                PropertyInfo entityPropertyInfo = entityType.GetProperty(rootName);

                if (entityPropertyInfo.IsNull()) continue;
                var attribute = Attribute.GetCustomAttribute(entityPropertyInfo, typeof(ApplyFilterOnTextChangedAttribute)) as ApplyFilterOnTextChangedAttribute;
                if (attribute != null) return true;
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region IWindowsModuleTable Members

        public event NcGridControlDoubleClickEventHandler OnTableDoubleClick;

        public void RemoveTableDoubleClickEventHandler()
        {
            _Table.OnTableDoubleClick -= RaiseTableDoubleClick;
        }

        /// <summary>
        /// Passes the inner table's double click on to this form's subscribers, keeping the table
        /// as the sender. It does nothing when nobody is subscribed.
        /// </summary>
        private void RaiseTableDoubleClick(object sender, EventArgs e)
        {
            if (OnTableDoubleClick != null)
                OnTableDoubleClick(sender, e);
        }

        /// <summary>
        /// Attaches the handler straight to the inner table rather than to this form's
        /// OnTableDoubleClick, so RemoveTableDoubleClickEventHandler does not detach it.
        /// </summary>
        public void AddTableDoubleClickEventHandler(NcGridControlDoubleClickEventHandler eventHandler)
        {
            _Table.OnTableDoubleClick += eventHandler;
        }

        protected GenericTablePresenter _Presenter;

        /// <summary>
        /// A one-to-many context takes precedence over the DTO type when choosing the presenter
        /// constructor. The form's page size is copied into the presenter before Initialize, so the
        /// presenter pages with the same size as the form.
        /// </summary>
        protected override void InitPresenter(Control parent, Type dtoDataType)
        {
            _Presenter = _OneToManyContext == null
                             ?
                                 new GenericTablePresenter(this, dtoDataType)
                             :
                                 new GenericTablePresenter(this, _OneToManyContext);
            _Presenter.RecordsPerPage = _RecordsPerPage;
            _Presenter.Initialize();
        }

        private readonly DictionaryMap<IModuleForm, IList<IModuleForm>> _MasterDetailMap =
            new DictionaryMap<IModuleForm, IList<IModuleForm>>();

        /// <summary>
        /// A page size of zero means paging is off, so page changes load nothing. Otherwise the
        /// current text search, advanced filter and sort columns travel with the requested item
        /// range. Example: with 50 per page, moving to the second page asks for items 50 to 100.
        /// </summary>
        protected override void OnRaiseFilterablePageChanged(int startitem, int enditem,
                                                             ICollection<SortTuple> columnsToSort,
                                                             SearchContext textSearchData,
                                                             FilterDescription advancedWhereFilterData)
        {
            if (_RecordsPerPage != 0)
            {
                _Presenter.FillGuiWithData(advancedWhereFilterData, null, textSearchData, startitem, enditem,
                                           columnsToSort);
            }
        }

        /// <summary>
        /// The base OnLoad runs first. The first page is then requested from item 0 to the page
        /// size, with no filters and the client-side sort columns.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (_RecordsPerPage != 0)
            {
                _Presenter.FillGuiWithData(
                    null, null, null, 0, _RecordsPerPage, GetClientSortedColumns());
            }
        }

        public bool IsChild { get; set; }

        public bool IsParent
        {
            get { return _IsParent; }
        }

        /// <summary>
        /// Field initializers run before the base constructor, so this is already true for any
        /// RegisterActions call made during construction; setting it false stops every action from
        /// being registered.
        /// </summary>
        public bool _RegisterActions = true;
        private bool _IsParent;
        private readonly Type _EditFormType;


        /// <summary>
        /// A DTO type marked with LoadClassAttribute hides the filter and returns early, so its
        /// search events are never subscribed. Otherwise the filter is shown, and its advanced and
        /// simple searches are wired to the refresh handlers below.
        /// </summary>
        public override void ShowFilter(Type entityType, string moduleTitle)
        {
            if (Presenter != null)
            {
                var attribute = Attribute.GetCustomAttribute(Presenter.DtoType, typeof(LoadClassAttribute)) as
                                             LoadClassAttribute;
                if (attribute != null)
                {
                    _Table.FilterVisible(false);
                    return;
                }
            }
            _Table.ShowFilter(entityType, moduleTitle);
            _Table.RaiseAdvancedSearch += OnAdvancedFilterSearchRaiseRefreshData;
            _Table.RaiseSimpleSearch += OnRaiseRefreshData;
        }

        /// <summary>
        /// Opens the add, edit or copy form for one entity. PermissionException and
        /// WrongClassException are shown as a localized info message built from the exception type
        /// name followed by its message. Any other exception propagates once the splash screen is
        /// stopped.
        /// </summary>
        public virtual void ShowManageDataForm(Type entityType, object id, CoreEnums.ManageRecordMode manageRecordMode)
        {
            try
            {
                // Copy counts as add mode too. Example: Copy gives addMode true and copyMode true,
                // Add gives true and false, and any other mode gives false and false.
                bool addMode = (manageRecordMode == CoreEnums.ManageRecordMode.Add || manageRecordMode == CoreEnums.ManageRecordMode.Copy);
                bool copyMode = (manageRecordMode == CoreEnums.ManageRecordMode.Copy);
                IEntityManageableWindowsComponent child = null;

                if (_EditFormType != null)
                {
                    // The edit form type must expose a public constructor with exactly these
                    // parameter types. The last argument is always passed as null.
                    Type[] argumentsTypes = new Type[] { typeof(Type), typeof(object), typeof(bool), typeof(bool), typeof(DictionaryMap<string, object>) };

                    ConstructorInfo editFormConstructor = _EditFormType.GetConstructor(
                        argumentsTypes
                    );
                    object[] parameters = new object[] { entityType, id, addMode, copyMode, null };

                    child
                        = (IEntityManageableWindowsComponent)editFormConstructor.Invoke(
                            parameters);
                }
                else
                {
                    child = CreateEditForm(entityType, id, addMode, copyMode);
                }

                child.ParentManageableForm = null;
                if (LoggedUserSettings.OpenEditFormAsTabPage)
                {
                    child.MdiParent = NcApplicationContext.GetInstance().MainForm;
                }

                // The splash screen is stopped before the form is shown, because ShowDialog blocks
                // until the edit form closes.
                NcSplashScreen.Stop();

                // When the edit form raises RaiseRefreshData, this form raises its own
                // RaiseRefreshData in turn.
                child.RaiseRefreshData += OnGenericEntityFormRaiseRefreshData;
                child.TopMost = LoggedUserSettings.TopMostGenericEntityForms;

                if (LoggedUserSettings.ShowDialogGenericEntityForms)
                {
                    child.ShowDialog();
                }
                else
                {
                    child.Show();
                }
            }
            catch (PermissionException exception)
            {
                NcSplashScreen.Stop();
                string message = LocalizationManager.GetLocalizedText(
                    exception.GetType().Name) + exception.Message;
                ANcFactory.Instance().CreateInfoMessageBox(message);
            }
            catch (WrongClassException exception)
            {
                NcSplashScreen.Stop();
                string message = LocalizationManager.GetLocalizedText(
                    exception.GetType().Name) + exception.Message;
                ANcFactory.Instance().CreateInfoMessageBox(message);
            }
            finally
            {
                // Runs on every exit path, so the splash screen is also stopped when an exception
                // is not caught above.
                NcSplashScreen.Stop();
            }
            
        }

        /// <summary>
        /// Override this to supply a different edit form when no edit form type was given to the
        /// constructor.
        /// </summary>
        protected virtual IEntityManageableWindowsComponent CreateEditForm(Type entityType, object idEntity, bool addMode, bool copyMode)
        {
            return 
                (IEntityManageableWindowsComponent)ANcFactory.Instance().CreateGenericEntityForm(
                entityType, idEntity,
                addMode, copyMode);
        }

        public void ShowQuickEditForm(Type entityType, object id, CoreEnums.ManageRecordMode manageRecordMode)
        {
            throw new NotSupportedException();
        }

        public void ClearGridColumnsWithRootPropertyFilters()
        {
            _Table.ClearGridColumnsWithRootPropertyFilters();
        }

        /// <summary>
        /// Maps action names to handlers in the actions manager. Nothing is registered when
        /// _RegisterActions is false.
        /// </summary>
        protected override void RegisterActions()
        {
            if (_RegisterActions)
            {
                base.RegisterActions();
                _ActionsManager.AddSupportedAction("RefreshData", RefreshData);
                _ActionsManager.AddSupportedAction("AddRecord", AddRecord);
                _ActionsManager.AddSupportedAction("EditRecord", EditRecord);
                _ActionsManager.AddSupportedAction("DeleteRecord", DeleteRecord);
                _ActionsManager.AddSupportedAction("Preview", PreviewGrid);
                _ActionsManager.AddSupportedAction("Print", PrintGrid);
                _ActionsManager.AddSupportedAction("Export", ExportGrid);
                _ActionsManager.AddSupportedAction("CopyRecord", CopyRecord);
                _ActionsManager.AddSupportedAction("ResetGridLayout", new ActionModuleHandler(ResetGridLayout));
                // Calling Equals on the literal gives false when the ComponentsProvider setting is
                // missing, so a missing setting cannot throw here. Only the matching provider gets
                // the table-view and group-by actions.
                if ("Krypton".Equals(ConfigurationManager.AppSettings["ComponentsProvider"]))
                {
                    _ActionsManager.AddSupportedAction("TableView", ShowTableView);
                    _ActionsManager.AddSupportedAction("GroupableTableView", ShowGroupableTableView);
                    _ActionsManager.AddSupportedAction("SelectGroupByItem", SelectGroupByItem);
                }
            }
        }

        /// <summary>
        /// After the base actions are updated, the table shows or hides its group-by control from
        /// the current actions manager state.
        /// </summary>
        public override void UpdateActions()
        {
            base.UpdateActions();
            _Table.SetGroupByVisible(_ActionsManager);
        }

        /// <summary>
        /// The groupable combo is cleared from the actions manager before the base closing logic
        /// runs.
        /// </summary>
        public override void OnFormClosingHandler(object sender, FormClosingEventArgs e)
        {
            _Table.ClearGroupableCombo(_ActionsManager);
            base.OnFormClosingHandler(sender, e);
        }

        public void RaiseOnFormClosingHandler(object sender, FormClosingEventArgs e)
        {
            OnFormClosingHandler(sender, e);
        }
        
        private static void SelectGroupByItem(object key, object sender, EventArgs e)
        {
        }

        private void ShowGroupableTableView(object key, object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaiseShowGroupableTableView, sender, e);
        }

        private void ShowTableView(object key, object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaiseShowTableView, sender, e);
        }

        /// <summary>
        /// Copy is the only action here that runs with a splash screen; the others use plain Run.
        /// </summary>
        private void CopyRecord(object key, object sender, EventArgs e)
        {
            ExceptionEventHandler.RunWithSplash(RaiseCopy, sender, e);
        }

        protected virtual void EditRecord(object key, object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaiseEdit, sender, e);
        }

        protected virtual void AddRecord(object key, object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaiseAdd, sender, e);
        }

        protected virtual void DeleteRecord(object key, object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaiseDelete, sender, e);
        }

        /// <summary>
        /// Asks the presenter to reload directly instead of raising RaiseRefreshData.
        /// </summary>
        protected virtual void RefreshData(object key, object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(
                (c, a) => _Presenter.RefreshData(), sender, e);
        }

        /// <summary>
        /// Calls the layout reset directly, without the ExceptionEventHandler wrapper used by the
        /// other actions.
        /// </summary>
        protected virtual void ResetGridLayout(object key, object sender, EventArgs e)
        {
            ResetGridLayout();
        }

        #endregion

        #region ISimpleTable Members

        public void ShowChildModule(OneToManyContext data)
        {
        }

        #endregion

        public override void ResetGridLayout()
        {
            _Table.ResetGridLayout();
        }

        private void ChildModuleActivatedEventReceived(object sender, EventArgs e)
        {
            Console.WriteLine("Child module activated event received...");
        }

        private void ParentModuleActivatedEventReceived(object sender, EventArgs e)
        {
            Console.WriteLine("Parent module activated event received...");
        }

        public void HandleParentSelectionChanged(object sender, EventArgs e)
        {
        }

        private void ChildModuleControlClosingEventReceived(object sender, EventArgs e)
        {

        }

        private void ParentModuleControlClosingEventReceived(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Turns a save in the edit form into this form's RaiseRefreshData event.
        /// </summary>
        protected virtual void OnGenericEntityFormRaiseRefreshData(object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaiseRefreshData, sender, e);
        }

        protected virtual void OnAdvancedFilterSearchRaiseRefreshData(object sender, EventArgs e)
        {
            // The table is expected to raise advanced searches with FilterDescription arguments;
            // any other argument type makes this cast throw.
            FilterDescription filterData = (FilterDescription)e;
            ExceptionEventHandler.Run(RaiseRefreshDataOnAdvancedWhereFilterSearch, sender, filterData);
        }

        protected virtual void OnRaiseRefreshData(object sender, EventArgs e)
        {
            // Simple searches must carry a SearchContext as their arguments, which then become the
            // arguments of RaiseRefreshDataOnTextSearch.
            SearchContext searchContext = (SearchContext)e;
            ExceptionEventHandler.Run(RaiseRefreshDataOnTextSearch, sender, searchContext);
        }

        /// <summary>
        /// The base handler runs first. The item's Tag then picks the event: a OneToManyContext
        /// raises RaiseShowOneToManyCollectionTable with that context as the arguments, and Delete,
        /// Edit or Add raise the matching event. Any other tag raises nothing here.
        /// </summary>
        protected override void ContextMenuItemHandler(object sender, EventArgs e)
        {
            base.ContextMenuItemHandler(sender, e);
            // The sender must be a MenuItem, otherwise this cast throws.
            MenuItem item = (MenuItem) sender;
            if (item.Tag is OneToManyContext)
            {
                OneToManyContext data = (OneToManyContext)item.Tag;
                ExceptionEventHandler.Run(RaiseShowOneToManyCollectionTable, sender, data);
                return;
            }
            if (item.Tag is EnumSystem.MenuItemActions)
            {

                if (EnumSystem.MenuItemActions.Delete.Equals(item.Tag))
                {
                    ExceptionEventHandler.Run(RaiseDelete, sender, e);
                    return;
                }
                if (EnumSystem.MenuItemActions.Edit.Equals(item.Tag))
                {
                    ExceptionEventHandler.Run(RaiseEdit, sender, e);
                    return;
                }
                if (EnumSystem.MenuItemActions.Add.Equals(item.Tag))
                {
                    ExceptionEventHandler.Run(RaiseAdd, sender, e);
                    return;
                }
                
            }
        }

        public void RefreshFilterCollectionsData(Type entityTypeToRefresh)
        {
            _Table.RefreshFilterCollectionsData(entityTypeToRefresh);
        }

        public void RefreshGridDataSource(IList dataSource)
        {
            _Table.RefreshGridDataSource(dataSource);
        }

        #region components

        private IContainer components = null;


        /// <summary>
        /// Stays null until InitPresenter has run, which ShowFilter allows for by checking it
        /// first.
        /// </summary>
        public GenericTablePresenter Presenter
        {
            get
            {
                return _Presenter;
            }
        }

        public OneToManyContext OneToManyContext
        {
            get { return _OneToManyContext; }
        }

        protected void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(296, 266);
            Name = "DxGenericTableForm";
            Text = "DxGenericTableForm";
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Expects a Pair of two strings and passes First and Second, in that order, to the table's
        /// filter.
        /// </summary>
        private void FilterWhenRootPropertyTextChanged(object o)
        {
            Pair<string, string> pair = (Pair<string, string>)o;
            _Table.FilterWhenRootPropertyTextChanged(pair.First, pair.Second);
        }


        #region Events

        public event EventHandler RaiseAdd;
        public event EventHandler RaiseEdit;
        public event EventHandler RaiseDelete;
        public event EventHandler RaiseRefreshData;
        public event EventHandler RaiseRefreshDataOnAdvancedWhereFilterSearch;
        public event EventHandler RaiseRefreshDataOnTextSearch;
        public event EventHandler RaiseCopy;
        public event EventHandler RaiseShowOneToManyCollectionTable;
        public event EventHandler RaiseShowGroupableTableView;
        public event EventHandler RaiseShowTableView;
        
        #endregion


        #region Group by menu

        /// <summary>
        /// After the row is removed, the table is flagged as dirty so the change counts as unsaved.
        /// </summary>
        public virtual void RemoveDataGridViewRow()
        {
            _Table.RemoveDataGridViewRow();
            _Table.IsDirty = true;
        }

        public virtual void GroupBy(IList<string> fieldNames)
        {
            _Table.GroupBy(fieldNames);
        }

        public virtual bool IsGrouped()
        {
            return _Table.IsGrouped();
        }

        #endregion

        #region ISelectableTable Members

        public void FilterVisible(bool isVisible)
        {
            _Table.FilterVisible(isVisible);
        }

        public void ShowCheckMarkMultiSelection(bool allowMultiSelect)
        {
            _Table.ShowCheckMarkMultiSelection(allowMultiSelect);
        }

        public void SetDataToSelect(DataView dataView)
        {
            _Table.SetDataToSelect(dataView);
        }

        /// <summary>
        /// Selection queries pass straight to the inner table, which decides what counts as
        /// selected.
        /// </summary>
        public IList<int> GetSelectedObjectsIds()
        {
            return _Table.GetSelectedObjectsIds();
        }

        public IList GetSelectedIds()
        {
            return _Table.GetSelectedIds();
        }

        public IList GetSelectedObjects()
        {
            return _Table.GetSelectedObjects();
        }

        public void ClearSelection()
        {
            _Table.ClearSelection();
        }

        public void SelectAll()
        {
            _Table.SelectAll();
        }

        public void ExpandAllGroups()
        {
            _Table.ExpandAllGroups();
        }

        #endregion

        private static readonly ILog _Log = LogManager.GetLogger(typeof(DxGenericTableForm));
    }
}
