using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid.Rows;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Client.Controls.Dx.Common.Utils;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Client.Presenters.Core.Presenters;
using SyvaRex.Client.Widgets.Core.Layout;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    /// <summary>
    /// The edit form of any entity with a ribbon and a vertical grid, chosen instead of
    /// GenericEntityForm when the application setting UseRibbonAndVerticalGrid is on: one editor
    /// row per visible property, the collections' tabs below (or beside, for a "Horizontal"
    /// layout orientation) and Save, Save and close and Close in the ribbon. Otherwise it works
    /// as GenericEntityForm does, with the same presenter.
    /// </summary>
    public class GenericEntityRibbonForm : NcDxRibbonForm, IGenericEntityRibbonForm, IEntityManageableWindowsComponent,
                                           IChildEntityManagableView, ISelectableTable
    {
        private const string HorizontalOrientation = "Horizontal";
        private const int DetailHeight = 260;

        #region Fields

        protected GenericEntityPresenter _Presenter;
        protected Control _CustomTabView;

        protected readonly Type _EntityType;
        protected readonly IGenericBaseEntity _ParentEntity;
        protected readonly string _ParentCollectionName;
        protected IEntityManageableWindowsComponent _ParentManageableForm;
        protected IGenericBaseEntity _Entity;
        protected MasterDetailContext _MasterDetailContext;
        protected IDictionary<string, IList> _ManyToOneDataSourcesMap;
        protected SortedDictionary<int, EntityAttributesData> _VisibleSortedProperties;
        protected string _LayoutOrientation;
        protected int _SumOfHeights;
        private bool _IsGridModified;
        private GenManageChildEntityController _ChildController;

        private IContainer components;
        protected SplitContainer _SplitContainer;
        protected NcVGridControl _VGridControl;
        protected GenericEntityDetailTabs _DetailTabs;
        protected RibbonPageGroup _RecordGroup;
        protected BarButtonItem _SaveItem;
        protected BarButtonItem _SaveAndCloseItem;
        protected BarButtonItem _CloseItem;

        #endregion

        #region Events

        public event EventHandler RaiseTextSearch;
        public event EventHandler RaiseAdvancedWhereSearch;
        public event EventHandler RaiseRefreshData;
        public event EventHandler RaiseSave;
        public event EventHandler RaiseSaveAndClose;
        public event EventHandler RaiseFormClosing;
        public event EventHandler RaiseRefreshDetail;
        public event EventHandler RaiseSelectedIndexChanged;
        public event EventHandler RaiseSelectionChanged;
        public event NcGridControlDoubleClickEventHandler OnTableDoubleClick;
        public event EventHandler RaiseEdit;
        public event EventHandler RaiseDelete;
        public event EventHandler RaiseAdd;

        #endregion

        #region Constructors

        public GenericEntityRibbonForm(Type entityType, object idEntity, bool addMode, bool copyMode,
                                       DictionaryMap<string, object> additionalBuildData)
            : this(entityType, idEntity, addMode, copyMode, null, null, additionalBuildData)
        {
        }

        public GenericEntityRibbonForm(Type entityType, object idEntity, bool addMode, bool copyMode, string collectionName,
                                       IGenericBaseEntity parent, DictionaryMap<string, object> additionalBuildData)
        {
            _EntityType = entityType;
            _ParentEntity = parent;
            _ParentCollectionName = collectionName;
            InitializeEntityComponents();
            CreatePresenter(entityType, idEntity, addMode, copyMode, additionalBuildData);
            _CustomTabView = GenerateCustomTabView();
            if (_CustomTabView != null)
            {
                _DetailTabs.AddCustomTab(CreateTabName(), _CustomTabView);
                ShowDetails();
            }
            if (_Presenter != null)
            {
                _Presenter.RestoreLayoutFromXml();
            }
        }

        private void InitializeEntityComponents()
        {
            components = new Container();
            _SplitContainer = new SplitContainer();
            _VGridControl = new NcVGridControl();
            _DetailTabs = new GenericEntityDetailTabs(this);
            _RecordGroup = new RibbonPageGroup();
            _SaveItem = new BarButtonItem();
            _SaveAndCloseItem = new BarButtonItem();
            _CloseItem = new BarButtonItem();
            _SplitContainer.BeginInit();
            _SplitContainer.SuspendLayout();
            SuspendLayout();
            // ribbon
            SetupItem(_SaveItem, "_SaveItem", "Save", Properties.Resources.tick, OnSaveItemClick);
            SetupItem(_SaveAndCloseItem, "_SaveAndCloseItem", "SaveAndClose", Properties.Resources.tick, OnSaveAndCloseItemClick);
            SetupItem(_CloseItem, "_CloseItem", "Close", Properties.Resources.cross1,
                      delegate(object sender, ItemClickEventArgs e) { Close(); });
            _RecordGroup.Name = "_RecordGroup";
            _RecordGroup.Text = LocalizationManager.GetLocalizedText(NcResx.ManageEntity);
            BasicPage.Text = LocalizationManager.GetLocalizedText(NcResx.ManageEntity);
            BasicPage.Groups.Add(_RecordGroup);
            // _VGridControl
            _VGridControl.Dock = DockStyle.Fill;
            _VGridControl.Name = "_VGridControl";
            _VGridControl.CellValueChanged += delegate { _IsGridModified = true; };
            // _DetailTabs
            _DetailTabs.Dock = DockStyle.Fill;
            _DetailTabs.RaiseSelectedIndexChanged += OnDetailSelectedIndexChanged;
            _DetailTabs.RaiseTextSearch += delegate(object sender, EventArgs e) { ExceptionEventHandler.Run(RaiseTextSearch, sender, e); };
            _DetailTabs.RaiseAdvancedWhereSearch += delegate(object sender, EventArgs e)
                                                        {
                                                            ExceptionEventHandler.Run(RaiseAdvancedWhereSearch, sender, e);
                                                        };
            _DetailTabs.RaiseTableDoubleClick += delegate(object sender, EventArgs e)
                                                     {
                                                         if (OnTableDoubleClick != null) OnTableDoubleClick(sender, e);
                                                     };
            _DetailTabs.RaiseSelectionChanged += delegate(object sender, EventArgs e)
                                                     {
                                                         if (RaiseSelectionChanged != null) RaiseSelectionChanged(sender, e);
                                                     };
            _DetailTabs.RaiseAdd += delegate(object sender, EventArgs e) { if (RaiseAdd != null) RaiseAdd(sender, e); };
            _DetailTabs.RaiseEdit += delegate(object sender, EventArgs e) { if (RaiseEdit != null) RaiseEdit(sender, e); };
            _DetailTabs.RaiseDelete += delegate(object sender, EventArgs e) { if (RaiseDelete != null) RaiseDelete(sender, e); };
            _DetailTabs.RaiseRefresh += OnRaiseRefreshDetail;
            // _SplitContainer
            _SplitContainer.Dock = DockStyle.Fill;
            _SplitContainer.Name = "_SplitContainer";
            _SplitContainer.Orientation = Orientation.Horizontal;
            _SplitContainer.Panel1.Controls.Add(_VGridControl);
            _SplitContainer.Panel2.Controls.Add(_DetailTabs);
            _SplitContainer.Panel2Collapsed = true;
            ClientPanel.Controls.Add(_SplitContainer);
            // GenericEntityRibbonForm
            Name = "GenericEntityRibbonForm";
            StartPosition = FormStartPosition.CenterScreen;
            FormClosing += OnFormClosingHandler;
            _SplitContainer.EndInit();
            _SplitContainer.ResumeLayout(false);
            ResumeLayout(false);
        }

        private void SetupItem(BarButtonItem item, string name, string captionKey, Image image, ItemClickEventHandler click)
        {
            item.Name = name;
            item.Caption = LocalizationManager.GetLocalizedText(captionKey);
            item.Glyph = image;
            item.ItemClick += click;
            MainRibbon.Items.Add(item);
            _RecordGroup.ItemLinks.Add(item);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Hooks of derived forms

        protected virtual void CreatePresenter(Type entityType, object idEntity, bool addMode, bool copyMode,
                                               DictionaryMap<string, object> additionalBuildData)
        {
            _Presenter = new GenericEntityPresenter(this, entityType, idEntity, addMode, copyMode, additionalBuildData);
            _Presenter.Initialize();
        }

        protected virtual string CreateTabName()
        {
            return GetType().Name;
        }

        protected virtual Control GenerateCustomTabView()
        {
            return null;
        }

        #endregion

        #region Building and loading

        public int RowsCount
        {
            set { }
        }

        /// <summary>
        /// Builds an editor row per visible property and the tabs of the collections.
        /// </summary>
        public void Build(MasterDetailContext masterDetailContext, IDictionary<string, IList> manyToOneDataSourcesMap,
                          string layoutOrientation)
        {
            _MasterDetailContext = masterDetailContext;
            _ManyToOneDataSourcesMap = manyToOneDataSourcesMap;
            _LayoutOrientation = layoutOrientation;
            _VisibleSortedProperties = CollectionUtils.SortProperties(_EntityType);

            _VGridControl.BeginUpdate();
            int row = 0;
            int sumOfHeights = 0;
            foreach (KeyValuePair<int, EntityAttributesData> pair in _VisibleSortedProperties)
            {
                EntityAttributesData attributesData = pair.Value;
                if (!attributesData.IsVisible)
                {
                    continue;
                }
                DataWidgetUtils.GetInstance().CreateRepositoryItemField(components, _VGridControl, ref sumOfHeights,
                                                                        attributesData.PropertyInfo, row, _EntityType,
                                                                        manyToOneDataSourcesMap, attributesData);
                row++;
            }
            _VGridControl.EndUpdate();
            _SumOfHeights = sumOfHeights;

            _DetailTabs.Build(masterDetailContext);
            if (_DetailTabs.HasTabs)
            {
                ShowDetails();
            }
            SetDefaultGenericEntityPanelLayout(layoutOrientation);
        }

        public void LoadData(DataContext dataContext)
        {
            if (dataContext == null)
            {
                return;
            }
            _Entity = dataContext.ParentEntity;
            IDictionary<string, IList> manyToOneDataSourcesMap = dataContext.ManyToOneDataSourcesMap ?? _ManyToOneDataSourcesMap;
            foreach (KeyValuePair<int, EntityAttributesData> pair in _VisibleSortedProperties)
            {
                if (pair.Value.IsVisible)
                {
                    DataWidgetUtils.GetInstance().LoadData(_VGridControl, pair.Value.PropertyInfo, _Entity, manyToOneDataSourcesMap,
                                                           pair.Value);
                }
            }
            _IsGridModified = false;
            MasterDetailContext masterDetailContext = dataContext as MasterDetailContext;
            if (masterDetailContext != null)
            {
                _MasterDetailContext = masterDetailContext;
                _DetailTabs.LoadData(masterDetailContext);
            }
            CreateChildController();
        }

        public void RefreshData(IGenericBaseEntity entity)
        {
            _Entity = entity;
            _IsGridModified = false;
            CreateChildController();
            ExceptionEventHandler.Run(RaiseRefreshData, this, EventArgs.Empty);
        }

        private void CreateChildController()
        {
            RaiseAdd = null;
            RaiseEdit = null;
            RaiseDelete = null;
            OnTableDoubleClick = null;
            _ChildController = null;
            string collectionName = _DetailTabs.CollectionName;
            DxFilterableTable table = _DetailTabs.CurrentTable;
            if (collectionName == null || table == null || _Presenter == null)
            {
                return;
            }
            Type containingType = EntityUtils.GetInstance().GetOwnerType(table.DataType);
            _ChildController = new GenManageChildEntityController(this, _Entity, containingType, collectionName);
        }

        private void ShowDetails()
        {
            _SplitContainer.Panel2Collapsed = false;
            _SplitContainer.Orientation = HorizontalOrientation.Equals(_LayoutOrientation, StringComparison.OrdinalIgnoreCase)
                                              ? Orientation.Vertical
                                              : Orientation.Horizontal;
        }

        #endregion

        #region Data of the editors

        public DictionaryMap<string, object> ExtractData(IGenericBaseEntity entity)
        {
            _VGridControl.CloseEditor();
            DictionaryMap<string, object> map = new DictionaryMap<string, object>();
            return DataWidgetUtils.GetInstance().ExtractData(_VGridControl, _VGridControl.Rows, entity, ref map);
        }

        /// <summary>
        /// Lists the server's messages per property in an error box.
        /// </summary>
        public void ValidateDataInput(Notification notification)
        {
            if (notification == null || notification.IsValid())
            {
                SetStatusText(string.Empty);
                return;
            }
            StringBuilder messages = new StringBuilder();
            foreach (BaseRow row in _VGridControl.Rows)
            {
                string rowMessages = notification.GetFormatedMessages(row.Name);
                if (!string.IsNullOrEmpty(rowMessages))
                {
                    messages.AppendLine(row.Properties.Caption);
                    messages.AppendLine(rowMessages);
                }
            }
            SetStatusText(LocalizationManager.GetLocalizedText(NcResx.MsgSaveNotPossible));
            ShowErrorMessage(messages.ToString(), LocalizationManager.GetLocalizedText(NcResx.MsgSaveNotPossible));
        }

        public bool UseIsModifiedCheckingOnEditForm { get; set; }

        /// <summary>
        /// True once a value was changed in the grid since the record was loaded or saved.
        /// </summary>
        public bool IsModified(IGenericBaseEntity entity)
        {
            return entity != null && _IsGridModified;
        }

        #endregion

        #region Detail collections

        public string CollectionName
        {
            get { return _DetailTabs.CollectionName ?? _ParentCollectionName; }
        }

        public IGenericBaseEntity ParentEntity
        {
            get { return _ParentEntity; }
        }

        public IEntityManageableWindowsComponent ParentManageableForm
        {
            get { return _ParentManageableForm; }
            set { _ParentManageableForm = value; }
        }

        public IFilterableTable GetCurrentFilterableTable()
        {
            return _DetailTabs.CurrentTable;
        }

        public void EnableCrudButtons(bool enable)
        {
            _DetailTabs.EnableCrudButtons(enable);
        }

        public void EnableOrDisableEditRecord(bool enable)
        {
            _DetailTabs.EnableOrDisableEditRecord(enable);
        }

        public void RefreshGridDataSource(IList list)
        {
            DxFilterableTable table = _DetailTabs.CurrentTable;
            if (table != null)
            {
                table.RefreshGridDataSource(list);
            }
        }

        public void RemoveDataGridViewRow()
        {
            DxFilterableTable table = _DetailTabs.CurrentTable;
            if (table != null)
            {
                table.RemoveDataGridViewRow();
            }
        }

        public void RemoveViewRowOrNode()
        {
            RemoveDataGridViewRow();
        }

        public object GetSelectedObjectId()
        {
            DxFilterableTable table = _DetailTabs.CurrentTable;
            return table == null ? null : table.GetSelectedObjectId();
        }

        public object GetSelectedObjectId(Type entityType)
        {
            return GetSelectedObjectId();
        }

        public SearchContext ExtractTextSearchData()
        {
            DxFilterableTable table = _DetailTabs.CurrentTable;
            return table == null ? null : table.ExtractTextSearchData();
        }

        public FilterDescription ExtractAdvancedWhereFilterData(Type entityType)
        {
            DxFilterableTable table = _DetailTabs.CurrentTable;
            return table == null ? null : table.ExtractAdvancedWhereFilterData(entityType);
        }

        public void ShowAddChildEntityForm(Type ownerEntity)
        {
            DxLookupForm lookupForm = new DxLookupForm(this, ownerEntity, null);
            lookupForm.ShowCheckMarkMultiSelection();
            lookupForm.RaiseEntitySelected += OnManyToManyRecordsSelected;
            lookupForm.ShowDialog(this);
        }

        private void OnManyToManyRecordsSelected(object sender, EventArgs e)
        {
            SyvaRex.Client.Controls.Core.Core.Controls.Lookup.LookupData lookupData =
                (SyvaRex.Client.Controls.Core.Core.Controls.Lookup.LookupData)e;
            DxFilterableTable table = _DetailTabs.CurrentTable;
            if (lookupData.SelectedObjects == null || table == null)
            {
                return;
            }
            foreach (object selected in lookupData.SelectedObjects)
            {
                table.AddDataRow(selected);
            }
        }

        public void ShowAddChildEntityForm(Type ownerEntity, IGenericBaseEntity parent)
        {
            ShowChildForm(ownerEntity, null, CollectionName, parent);
        }

        public void ShowAddForm(Type ownerEntity, IGenericBaseEntity parent)
        {
            ShowAddChildEntityForm(ownerEntity, parent);
        }

        public void ShowEditForm(Type tableContainingType, object selectedId, string collectionPropertyName,
                                 IGenericBaseEntity parentEntity)
        {
            ShowChildForm(tableContainingType, selectedId, collectionPropertyName, parentEntity);
        }

        private void ShowChildForm(Type entityType, object selectedId, string collectionName, IGenericBaseEntity parentEntity)
        {
            IEntityManageableWindowsComponent child =
                (IEntityManageableWindowsComponent)ANcFactory.Instance().CreateChildEntityForm(entityType, selectedId, collectionName,
                                                                                              parentEntity);
            child.ParentManageableForm = this;
            child.RaiseRefreshData += OnRaiseRefreshDetail;
            NcSplashScreen.Stop();
            child.ShowDialog();
        }

        private void OnRaiseRefreshDetail(object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaiseRefreshDetail, this, e);
        }

        private void OnDetailSelectedIndexChanged(object sender, EventArgs e)
        {
            CreateChildController();
            ExceptionEventHandler.Run(RaiseSelectedIndexChanged, this, e);
        }

        #endregion

        #region Layout

        public void SetDefaultGenericEntityPanelLayout(string layoutOrientation)
        {
            int detailHeight = _DetailTabs.HasTabs || _CustomTabView != null ? DetailHeight : 0;
            Size size = WidgetUtils.GetInstance().CalculateGenEntityFormSize(_SumOfHeights + MainRibbon.Height, layoutOrientation,
                                                                            detailHeight);
            ClientSize = size;
            if (!_SplitContainer.Panel2Collapsed && _SplitContainer.Orientation == Orientation.Horizontal)
            {
                _SplitContainer.SplitterDistance = Math.Max(50, ClientPanel.Height - detailHeight);
            }
            else if (!_SplitContainer.Panel2Collapsed)
            {
                _SplitContainer.SplitterDistance = size.Width / 2;
            }
        }

        /// <summary>
        /// Keeps the form's size and the splitter.
        /// </summary>
        public void SaveLayoutToXml(string fileName)
        {
            GenericEntityPanelLayout layout = new GenericEntityPanelLayout(0, Width, Height, _SplitContainer.SplitterDistance);
            string folder = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            layout.SaveLayoutToXml(fileName);
        }

        public void RestoreLayoutFromXml(string fileName)
        {
            GenericEntityPanelLayout layout = GenericEntityPanelLayout.RestoreLayoutFromXml(fileName);
            if (layout == null)
            {
                return;
            }
            Size = new Size(layout.FormWidth, layout.FormHeight);
            if (!_SplitContainer.Panel2Collapsed && layout.SplitterDistance > 0)
            {
                _SplitContainer.SplitterDistance = layout.SplitterDistance;
            }
        }

        #endregion

        #region Messages and titles

        public void LocalizeFormTitle(string titleKey, object additionalData)
        {
            Text = WidgetUtils.GetInstance().GetFormText(titleKey, additionalData);
        }

        public DialogResult ShowYesNoCancel(string message, string caption)
        {
            return XtraMessageBox.Show(this, message, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        public DialogResult ShowYesNoCancel(string message, string caption, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(this, message, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, defaultButton);
        }

        #endregion

        #region Ribbon items and closing

        private void OnSaveItemClick(object sender, ItemClickEventArgs e)
        {
            ExceptionEventHandler.Run(RaiseSave, sender, e);
        }

        private void OnSaveAndCloseItemClick(object sender, ItemClickEventArgs e)
        {
            ExceptionEventHandler.Run(RaiseSaveAndClose, sender, e);
        }

        private void OnFormClosingHandler(object sender, FormClosingEventArgs e)
        {
            if (RaiseFormClosing != null)
            {
                RaiseFormClosing(sender, e);
            }
        }

        #endregion
    }
}
