using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Client.Controls.Dx.Common.Utils;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Client.Presenters.Core.Presenters;
using SyvaRex.Client.Widgets.Core.Layout;
using SyvaRex.Client.Widgets.Dx.Layout;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Server.Data.Settings;
using AnswerArg = SyvaRex.Client.Common.Core.ValueObjects.AnswerArg;

namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
    /// <summary>
    /// The edit form of any entity in the DevExpress suite. The GenericEntityPresenter builds it
    /// from the entity type: a label and an editor per visible property on an entity panel
    /// (whose rows the user may reorder and whose label column he may widen), and, when the
    /// entity has one-to-many collections, a tab per collection with the table of its records
    /// and the buttons that add, edit and delete them (in their own edit forms). A layout
    /// orientation of "Horizontal" puts the collections beside the panel instead of under it.
    /// Save keeps the form open, Save and close closes it after a successful save; closing asks
    /// about unsaved changes. The form remembers its size, splitter and panel rows per entity
    /// type.
    /// </summary>
    public class GenericEntityForm : NcDxForm, IEntityManageableWindowsComponent, IChildEntityManagableView, ISelectableTable
    {
        private const string HorizontalOrientation = "Horizontal";
        private const int DetailHeight = 260;

        #region Fields

        protected GenericEntityPresenter _Presenter;
        /// <summary>
        /// The form's own tab, from GenerateCustomTabView; null when the form has none.
        /// </summary>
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
        protected int _RowsCount;
        protected int _SumOfHeights;
        private GenManageChildEntityController _ChildController;

        private IContainer components;
        protected SplitContainer _SplitContainer;
        protected XtraScrollableControl _EntityScrollPanel;
        protected GenericEntityPanel _EntityPanel;
        protected GenericEntityDetailTabs _DetailTabs;
        protected PanelControl _ButtonsPanel;
        protected SimpleButton _SaveButton;
        protected SimpleButton _SaveAndCloseButton;
        protected SimpleButton _CloseButton;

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

        public GenericEntityForm(Type entityType, object idEntity, bool addMode, bool copyMode,
                                 DictionaryMap<string, object> additionalBuildData)
            : this(entityType, idEntity, addMode, copyMode, null, null, additionalBuildData)
        {
        }

        /// <summary>
        /// The form of a record of the collection of the parent entity.
        /// </summary>
        public GenericEntityForm(Type entityType, object idEntity, bool addMode, bool copyMode, string collectionName,
                                 IGenericBaseEntity parent, DictionaryMap<string, object> additionalBuildData)
        {
            _EntityType = entityType;
            _ParentEntity = parent;
            _ParentCollectionName = collectionName;
            InitializeComponent();
            LocalizeText();
            CreatePresenter(entityType, idEntity, addMode, copyMode, additionalBuildData);
            AddCustomTab();
            if (_Presenter != null)
            {
                _Presenter.RestoreLayoutFromXml();
            }
        }

        private void InitializeComponent()
        {
            components = new Container();
            _SplitContainer = new SplitContainer();
            _EntityScrollPanel = new XtraScrollableControl();
            _EntityPanel = new GenericEntityPanel(NcApplication.Settings.DisableGenericEntityFormLayoutChanges);
            _DetailTabs = new GenericEntityDetailTabs(this);
            _ButtonsPanel = new PanelControl();
            _SaveButton = new SimpleButton();
            _SaveAndCloseButton = new SimpleButton();
            _CloseButton = new SimpleButton();
            _SplitContainer.BeginInit();
            _SplitContainer.SuspendLayout();
            SuspendLayout();
            // _EntityPanel
            _EntityPanel.Name = "_EntityPanel";
            _EntityPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // _EntityScrollPanel
            _EntityScrollPanel.AutoScroll = true;
            _EntityScrollPanel.Dock = DockStyle.Fill;
            _EntityScrollPanel.Name = "_EntityScrollPanel";
            _EntityScrollPanel.Controls.Add(_EntityPanel);
            _EntityScrollPanel.Resize += delegate { FitEntityPanelWidth(); };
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
            _SplitContainer.Panel1.Controls.Add(_EntityScrollPanel);
            _SplitContainer.Panel2.Controls.Add(_DetailTabs);
            _SplitContainer.Panel2Collapsed = true;
            // _SaveButton, _SaveAndCloseButton, _CloseButton
            SetupButton(_SaveButton, "_SaveButton", Properties.Resources.tick, 0, OnSaveButtonClick);
            SetupButton(_SaveAndCloseButton, "_SaveAndCloseButton", Properties.Resources.tick, 1, OnSaveAndCloseButtonClick);
            SetupButton(_CloseButton, "_CloseButton", Properties.Resources.cross1, 2, OnCloseButtonClick);
            // _ButtonsPanel
            _ButtonsPanel.Dock = DockStyle.Bottom;
            _ButtonsPanel.Height = 36;
            _ButtonsPanel.Name = "_ButtonsPanel";
            _ButtonsPanel.Controls.Add(_SaveButton);
            _ButtonsPanel.Controls.Add(_SaveAndCloseButton);
            _ButtonsPanel.Controls.Add(_CloseButton);
            _ButtonsPanel.Resize += delegate { PlaceButtons(); };
            // GenericEntityForm
            Controls.Add(_ButtonsPanel);
            Controls.Add(_SplitContainer);
            _SplitContainer.BringToFront();
            ClientSize = new Size(640, 480);
            KeyPreview = true;
            Name = "GenericEntityForm";
            StartPosition = FormStartPosition.CenterScreen;
            FormClosing += OnFormClosingHandler;
            _SplitContainer.EndInit();
            _SplitContainer.ResumeLayout(false);
            ResumeLayout(false);
            PlaceButtons();
        }

        private static void SetupButton(SimpleButton button, string name, Image image, int tabIndex, EventHandler click)
        {
            button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button.Image = image;
            button.Name = name;
            button.Size = new Size(120, 27);
            button.TabIndex = tabIndex;
            button.Click += click;
        }

        private void PlaceButtons()
        {
            int right = _ButtonsPanel.ClientSize.Width - 6;
            foreach (SimpleButton button in new[] { _CloseButton, _SaveAndCloseButton, _SaveButton })
            {
                button.Location = new Point(right - button.Width, 4);
                right -= button.Width + 4;
            }
        }

        private void LocalizeText()
        {
            _SaveButton.Text = LocalizationManager.GetLocalizedText("Save");
            _SaveAndCloseButton.Text = LocalizationManager.GetLocalizedText("SaveAndClose");
            _CloseButton.Text = LocalizationManager.GetLocalizedText("Close");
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

        /// <summary>
        /// Creates and initialises the presenter, which builds and fills the form.
        /// </summary>
        protected virtual void CreatePresenter(Type entityType, object idEntity, bool addMode, bool copyMode,
                                               DictionaryMap<string, object> additionalBuildData)
        {
            _Presenter = new GenericEntityPresenter(this, entityType, idEntity, addMode, copyMode, additionalBuildData);
            _Presenter.Initialize();
        }

        /// <summary>
        /// The name (and localisation key) of the form's own tab.
        /// </summary>
        protected virtual string CreateTabName()
        {
            return GetType().Name;
        }

        /// <summary>
        /// The view of the form's own tab; null (the default) adds no tab.
        /// </summary>
        protected virtual Control GenerateCustomTabView()
        {
            return null;
        }

        private void AddCustomTab()
        {
            _CustomTabView = GenerateCustomTabView();
            if (_CustomTabView != null)
            {
                _DetailTabs.AddCustomTab(CreateTabName(), _CustomTabView);
                ShowDetails();
            }
        }

        /// <summary>
        /// The editor or other control of the form with the name.
        /// </summary>
        public Control FindControlByName(string controlName)
        {
            return WidgetUtils.GetInstance().FindControlByName(Controls, controlName);
        }

        #endregion

        #region Building and loading

        public int RowsCount
        {
            set { _RowsCount = value; }
        }

        /// <summary>
        /// Builds the editors of the visible properties and the tabs of the collections.
        /// </summary>
        public void Build(MasterDetailContext masterDetailContext, IDictionary<string, IList> manyToOneDataSourcesMap,
                          string layoutOrientation)
        {
            _MasterDetailContext = masterDetailContext;
            _ManyToOneDataSourcesMap = manyToOneDataSourcesMap;
            _LayoutOrientation = layoutOrientation;
            _VisibleSortedProperties = CollectionUtils.SortProperties(_EntityType);

            _EntityPanel.SuspendLayout();
            _EntityPanel.CreateGenericEntityLayout(_RowsCount);
            int row = 0;
            int sumOfHeights = 0;
            foreach (KeyValuePair<int, EntityAttributesData> pair in _VisibleSortedProperties)
            {
                EntityAttributesData attributesData = pair.Value;
                if (!attributesData.IsVisible)
                {
                    continue;
                }
                DataWidgetUtils.GetInstance().CreateField(components, _EntityPanel, ref sumOfHeights, attributesData.PropertyInfo, row,
                                                          _EntityType, manyToOneDataSourcesMap, attributesData);
                row++;
            }
            _EntityPanel.ResumeLayout(true);
            _SumOfHeights = sumOfHeights;

            _DetailTabs.Build(masterDetailContext);
            if (_DetailTabs.HasTabs)
            {
                ShowDetails();
            }
            SetDefaultGenericEntityPanelLayout(layoutOrientation);
        }

        /// <summary>
        /// Shows the record's values and the records of its collections.
        /// </summary>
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
                    DataWidgetUtils.GetInstance().LoadData(_EntityPanel, pair.Value.PropertyInfo, _Entity,
                                                           manyToOneDataSourcesMap, pair.Value);
                }
            }
            MasterDetailContext masterDetailContext = dataContext as MasterDetailContext;
            if (masterDetailContext != null)
            {
                _MasterDetailContext = masterDetailContext;
                _DetailTabs.LoadData(masterDetailContext);
            }
            CreateChildController();
        }

        /// <summary>
        /// After a save: the saved record becomes the form's record, and the lists showing it are
        /// told to refresh.
        /// </summary>
        public void RefreshData(IGenericBaseEntity entity)
        {
            _Entity = entity;
            CreateChildController();
            ExceptionEventHandler.Run(RaiseRefreshData, this, EventArgs.Empty);
        }

        /// <summary>
        /// The add, edit and delete buttons work on the selected collection of the record; the
        /// controller is made anew for every record and every collection.
        /// </summary>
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

        private void FitEntityPanelWidth()
        {
            _EntityPanel.Width = Math.Max(200, _EntityScrollPanel.ClientSize.Width - 4);
        }

        #endregion

        #region Data of the editors

        public DictionaryMap<string, object> ExtractData(IGenericBaseEntity entity)
        {
            // Editors commit their text on validation, which leaving them would have done.
            Validate();
            return DataWidgetUtils.GetInstance().ExtractData(_EntityPanel.Controls, entity);
        }

        /// <summary>
        /// Shows the server's messages at the editors of their properties; an invalid record is
        /// also named in the status line.
        /// </summary>
        public void ValidateDataInput(Notification notification)
        {
            if (notification == null)
            {
                return;
            }
            ValidatorUtils.ValidateInput(notification, _EntityPanel.Controls.GetEnumerator());
            SetStatusText(notification.IsValid() ? string.Empty : LocalizationManager.GetLocalizedText(NcResx.MsgSaveNotPossible));
        }

        public bool UseIsModifiedCheckingOnEditForm { get; set; }

        public bool IsModified(IGenericBaseEntity entity)
        {
            return entity != null && DataWidgetUtils.GetInstance().IsModified(entity, _EntityPanel.Controls);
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

        /// <summary>
        /// Picks existing records to link to the record (a many-to-many collection).
        /// </summary>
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

        /// <summary>
        /// Opens the form of a new record of the selected collection of the parent.
        /// </summary>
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

        /// <summary>
        /// The child's form is modal; its saves refresh the collection shown here.
        /// </summary>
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

        /// <summary>
        /// The size of the form for its editors and collections, and the label column's default
        /// width.
        /// </summary>
        public void SetDefaultGenericEntityPanelLayout(string layoutOrientation)
        {
            int detailHeight = _DetailTabs.HasTabs || _CustomTabView != null ? DetailHeight : 0;
            Size size = WidgetUtils.GetInstance().CalculateGenEntityFormSize(_SumOfHeights, layoutOrientation, detailHeight);
            ClientSize = size;
            if (!_SplitContainer.Panel2Collapsed && _SplitContainer.Orientation == Orientation.Horizontal)
            {
                _SplitContainer.SplitterDistance = Math.Max(50, size.Height - detailHeight - _ButtonsPanel.Height);
            }
            else if (!_SplitContainer.Panel2Collapsed)
            {
                _SplitContainer.SplitterDistance = size.Width / 2;
            }
            FitEntityPanelWidth();
        }

        /// <summary>
        /// Keeps the form's size, the splitter, the label column's width and the order of the
        /// panel's rows.
        /// </summary>
        public void SaveLayoutToXml(string fileName)
        {
            GenericEntityPanelLayout layout = new GenericEntityPanelLayout(_EntityPanel.ColumnStyles[0].Width, Width, Height,
                                                                           _SplitContainer.SplitterDistance);
            for (int row = 0; row < _EntityPanel.RowCount; row++)
            {
                Control label = _EntityPanel.GetControlFromPosition(0, row);
                Control field = _EntityPanel.GetControlFromPosition(1, row);
                if (label != null && field != null)
                {
                    layout.GenericEntityPanelRows.Add(new GenericEntityPanelRowLayout(label.Name, field.Name, row));
                }
            }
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
            if (layout.LabelColumnWidth > 0)
            {
                _EntityPanel.ColumnStyles[0].Width = layout.LabelColumnWidth;
            }
            if (layout.HasRows())
            {
                _EntityPanel.SuspendLayout();
                foreach (GenericEntityPanelRowLayout rowLayout in layout.GenericEntityPanelRows)
                {
                    Control[] labels = _EntityPanel.Controls.Find(rowLayout.LabelName, false);
                    Control[] fields = _EntityPanel.Controls.Find(rowLayout.FieldName, false);
                    if (labels.Length > 0 && fields.Length > 0)
                    {
                        _EntityPanel.SetRow(labels[0], rowLayout.RowIndex);
                        _EntityPanel.SetRow(fields[0], rowLayout.RowIndex);
                    }
                }
                _EntityPanel.ResumeLayout(true);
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

        #region Buttons and closing

        private void OnSaveButtonClick(object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaiseSave, sender, e);
        }

        private void OnSaveAndCloseButtonClick(object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaiseSaveAndClose, sender, e);
        }

        /// <summary>
        /// The presenter may cancel the closing (for example when the user wants to keep
        /// editing unsaved changes).
        /// </summary>
        private void OnFormClosingHandler(object sender, FormClosingEventArgs e)
        {
            if (RaiseFormClosing != null)
            {
                RaiseFormClosing(sender, e);
            }
            if (!e.Cancel)
            {
                _EntityPanel.IsParentClosing = true;
            }
        }

        #endregion
    }
}
