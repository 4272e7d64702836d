using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Core.Controls;
using SyvaRex.Client.Common.Core.ValueObjects;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Client.Controls.Core.Common.Managers;
using SyvaRex.Client.Controls.Core.Core.Controls.FilterControls;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;

namespace SyvaRex.Client.Controls.Dx.Core.Controls
{
    /// <summary>
    /// The filter panel beside a table in the DevExpress suite. The general search looks for a
    /// text at the start of or anywhere in the chosen text fields of the table's DTO type (any
    /// of them may hold it); the search by individual fields is the advanced filter of the entity
    /// type, its fields joined by the chosen logical operator. Each search is raised to the table
    /// with its search data as the event arguments: RaiseRefreshData with a SearchContext, the
    /// advanced filter's RaiseRefreshData with a FilterDescription. The search by individual
    /// fields can be saved as a filter of the user (in the add filter form); the saved filters the
    /// user may use, his own and the shared ones, are listed below it: choosing one loads it into
    /// the fields and searches with it, and its delete button deletes a filter of the user's own.
    /// </summary>
    public class DxFilterControl : XtraUserControl, IWindowsFilter
    {
        private const int TextSearchGroupHeight = 210;
        private const int SavedFiltersGroupHeight = 150;

        public event EventHandler RaiseTextSearch;
        public event EventHandler RaiseRefreshData;

        private readonly ISelectableTable _Table;
        private readonly Type _DataType;
        private readonly Type _EntityType;
        private readonly IList<PropertyItem> _SearchProperties = new List<PropertyItem>();

        private GroupControl _TextSearchGroup;
        private LabelControl _SearchStringLabel;
        private TextEdit _SearchTextEdit;
        private RadioGroup _LocationRadioGroup;
        private LabelControl _FieldsLabel;
        private CheckedListBox _FieldsListBox;
        private SimpleButton _SearchButton;
        private SimpleButton _ClearButton;
        private GroupControl _AdvancedGroup;
        private AdvancedWhereFilter _AdvancedWhereFilter;
        private PanelControl _AdvancedButtonsPanel;
        private RadioGroup _OperatorRadioGroup;
        private SimpleButton _AdvancedSearchButton;
        private SimpleButton _AdvancedClearButton;
        private SimpleButton _SaveFilterButton;
        private GroupControl _SavedFiltersGroup;
        private FiltersGrid _FiltersGrid;

        public DxFilterControl(ISelectableTable table, Type dataType, Type entityType, string title)
        {
            _Table = table;
            _DataType = dataType;
            _EntityType = entityType;
            InitializeComponent();
            LocalizeText(title);
            BuildSearchPropertiesList(CreateSearchProperties(dataType, entityType));
        }

        #region Designer

        private void InitializeComponent()
        {
            _TextSearchGroup = new GroupControl();
            _SearchStringLabel = new LabelControl();
            _SearchTextEdit = new TextEdit();
            _LocationRadioGroup = new RadioGroup();
            _FieldsLabel = new LabelControl();
            _FieldsListBox = new CheckedListBox();
            _SearchButton = new SimpleButton();
            _ClearButton = new SimpleButton();
            _AdvancedGroup = new GroupControl();
            _AdvancedButtonsPanel = new PanelControl();
            _OperatorRadioGroup = new RadioGroup();
            _AdvancedSearchButton = new SimpleButton();
            _AdvancedClearButton = new SimpleButton();
            _SaveFilterButton = new SimpleButton();
            _SavedFiltersGroup = new GroupControl();
            _FiltersGrid = new FiltersGrid();
            SuspendLayout();

            // _SearchStringLabel, _SearchTextEdit
            _SearchStringLabel.Location = new Point(8, 26);
            _SearchStringLabel.Name = "_SearchStringLabel";
            _SearchTextEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _SearchTextEdit.Location = new Point(8, 44);
            _SearchTextEdit.Name = "_SearchTextEdit";
            _SearchTextEdit.Size = new Size(280, 20);
            _SearchTextEdit.TabIndex = 0;
            _SearchTextEdit.KeyDown += OnSearchTextEditKeyDown;
            // _LocationRadioGroup
            _LocationRadioGroup.Location = new Point(8, 68);
            _LocationRadioGroup.Name = "_LocationRadioGroup";
            _LocationRadioGroup.Size = new Size(280, 24);
            _LocationRadioGroup.TabIndex = 1;
            _LocationRadioGroup.Properties.Items.Add(new RadioGroupItem(SearchStringLocation.AtStart, NcResx.AtStart));
            _LocationRadioGroup.Properties.Items.Add(new RadioGroupItem(SearchStringLocation.AnyWhere, NcResx.Anywhere));
            _LocationRadioGroup.SelectedIndex = 1;
            // _FieldsLabel, _FieldsListBox
            _FieldsLabel.Location = new Point(8, 96);
            _FieldsLabel.Name = "_FieldsLabel";
            _FieldsListBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _FieldsListBox.CheckOnClick = true;
            _FieldsListBox.IntegralHeight = false;
            _FieldsListBox.Location = new Point(8, 114);
            _FieldsListBox.Name = "_FieldsListBox";
            _FieldsListBox.Size = new Size(280, 56);
            _FieldsListBox.TabIndex = 2;
            // _SearchButton, _ClearButton
            _SearchButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            _SearchButton.Image = Properties.Resources.magnifier;
            _SearchButton.Location = new Point(8, 176);
            _SearchButton.Name = "_SearchButton";
            _SearchButton.Size = new Size(80, 26);
            _SearchButton.TabIndex = 3;
            _SearchButton.Click += OnSearchButtonClick;
            _ClearButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            _ClearButton.Location = new Point(90, 176);
            _ClearButton.Name = "_ClearButton";
            _ClearButton.Size = new Size(80, 26);
            _ClearButton.TabIndex = 4;
            _ClearButton.Click += OnClearButtonClick;
            // _TextSearchGroup
            _TextSearchGroup.Controls.Add(_SearchStringLabel);
            _TextSearchGroup.Controls.Add(_SearchTextEdit);
            _TextSearchGroup.Controls.Add(_LocationRadioGroup);
            _TextSearchGroup.Controls.Add(_FieldsLabel);
            _TextSearchGroup.Controls.Add(_FieldsListBox);
            _TextSearchGroup.Controls.Add(_SearchButton);
            _TextSearchGroup.Controls.Add(_ClearButton);
            _TextSearchGroup.Dock = DockStyle.Top;
            _TextSearchGroup.Name = "_TextSearchGroup";
            _TextSearchGroup.Size = new Size(296, TextSearchGroupHeight);
            _TextSearchGroup.TabIndex = 0;

            // _OperatorRadioGroup
            _OperatorRadioGroup.Location = new Point(6, 6);
            _OperatorRadioGroup.Name = "_OperatorRadioGroup";
            _OperatorRadioGroup.Size = new Size(110, 24);
            _OperatorRadioGroup.TabIndex = 0;
            _OperatorRadioGroup.Properties.Items.Add(new RadioGroupItem(SearchOperator.And, NcResx.AND));
            _OperatorRadioGroup.Properties.Items.Add(new RadioGroupItem(SearchOperator.Or, NcResx.OR));
            _OperatorRadioGroup.SelectedIndex = 0;
            // _AdvancedSearchButton, _AdvancedClearButton
            _AdvancedSearchButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            _AdvancedSearchButton.Image = Properties.Resources.magnifier;
            _AdvancedSearchButton.Location = new Point(122, 4);
            _AdvancedSearchButton.Name = "_AdvancedSearchButton";
            _AdvancedSearchButton.Size = new Size(80, 26);
            _AdvancedSearchButton.TabIndex = 1;
            _AdvancedSearchButton.Click += delegate { AdvancedSearchButtonPerformClick(); };
            _AdvancedClearButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            _AdvancedClearButton.Location = new Point(204, 4);
            _AdvancedClearButton.Name = "_AdvancedClearButton";
            _AdvancedClearButton.Size = new Size(80, 26);
            _AdvancedClearButton.TabIndex = 2;
            _AdvancedClearButton.Click += delegate { ClearAdvancedFilter(); };
            _SaveFilterButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            _SaveFilterButton.Location = new Point(286, 4);
            _SaveFilterButton.Name = "_SaveFilterButton";
            _SaveFilterButton.Size = new Size(90, 26);
            _SaveFilterButton.TabIndex = 3;
            _SaveFilterButton.Click += delegate { ExceptionEventHandler.Run(OnSaveFilterButtonClick, this, EventArgs.Empty); };
            // _AdvancedButtonsPanel
            _AdvancedButtonsPanel.Controls.Add(_OperatorRadioGroup);
            _AdvancedButtonsPanel.Controls.Add(_AdvancedSearchButton);
            _AdvancedButtonsPanel.Controls.Add(_AdvancedClearButton);
            _AdvancedButtonsPanel.Controls.Add(_SaveFilterButton);
            _AdvancedButtonsPanel.Dock = DockStyle.Bottom;
            _AdvancedButtonsPanel.Name = "_AdvancedButtonsPanel";
            _AdvancedButtonsPanel.Size = new Size(292, 36);
            // _AdvancedGroup; the advanced filter needs the owner, so it is added in CreateAdvancedFilter
            _AdvancedGroup.Controls.Add(_AdvancedButtonsPanel);
            _AdvancedGroup.Dock = DockStyle.Fill;
            _AdvancedGroup.Name = "_AdvancedGroup";
            _AdvancedGroup.TabIndex = 1;
            // _FiltersGrid, _SavedFiltersGroup
            _FiltersGrid.Dock = DockStyle.Fill;
            _FiltersGrid.Name = "_FiltersGrid";
            _SavedFiltersGroup.Controls.Add(_FiltersGrid);
            _SavedFiltersGroup.Dock = DockStyle.Bottom;
            _SavedFiltersGroup.Name = "_SavedFiltersGroup";
            _SavedFiltersGroup.Size = new Size(296, SavedFiltersGroupHeight);
            _SavedFiltersGroup.TabIndex = 2;

            // DxFilterControl
            Controls.Add(_AdvancedGroup);
            Controls.Add(_SavedFiltersGroup);
            Controls.Add(_TextSearchGroup);
            Name = "DxFilterControl";
            Size = new Size(296, 520);
            ResumeLayout(false);

            CreateAdvancedFilter();
        }

        /// <summary>
        /// The advanced filter builds its fields for the entity type when it is made; a table
        /// without an entity type has the general search only.
        /// </summary>
        private void CreateAdvancedFilter()
        {
            if (_EntityType == null)
            {
                _AdvancedGroup.Visible = false;
                _SavedFiltersGroup.Visible = false;
                return;
            }
            _AdvancedWhereFilter = new AdvancedWhereFilter(this, _EntityType, NcApplication.Settings);
            _AdvancedWhereFilter.Dock = DockStyle.Fill;
            _AdvancedWhereFilter.Name = "_AdvancedWhereFilter";
            _AdvancedGroup.Controls.Add(_AdvancedWhereFilter);
            _AdvancedWhereFilter.BringToFront();

            // A filter is loaded when the user chooses its row, not when the list is first shown.
            _FiltersGrid.InitGrid(typeof(EntityFiltersDTO), LoadSavedFilters());
            _FiltersGrid.RaiseRecordSelected += OnSavedFilterSelected;
            _FiltersGrid.RaiseDelete += OnSavedFilterDelete;
        }

        private void LocalizeText(string title)
        {
            Text = LocalizationManager.GetLocalizedText(NcResx.TableSearchFilter) +
                   (string.IsNullOrEmpty(title) ? string.Empty : " - " + title);
            _TextSearchGroup.Text = LocalizationManager.GetLocalizedText(NcResx.GeneralSearch);
            _SearchStringLabel.Text = LocalizationManager.GetLocalizedText(NcResx.SearchString);
            _FieldsLabel.Text = LocalizationManager.GetLocalizedText(NcResx.SelectFields);
            _LocationRadioGroup.Properties.Items[0].Description = LocalizationManager.GetLocalizedText(NcResx.AtStart);
            _LocationRadioGroup.Properties.Items[1].Description = LocalizationManager.GetLocalizedText(NcResx.Anywhere);
            _SearchButton.Text = LocalizationManager.GetLocalizedText(NcResx.Search);
            _ClearButton.Text = LocalizationManager.GetLocalizedText(NcResx.Clear);
            _AdvancedGroup.Text = LocalizationManager.GetLocalizedText(NcResx.SearchByIndividualFields);
            _OperatorRadioGroup.Properties.Items[0].Description = LocalizationManager.GetLocalizedText(NcResx.AND);
            _OperatorRadioGroup.Properties.Items[1].Description = LocalizationManager.GetLocalizedText(NcResx.OR);
            _AdvancedSearchButton.Text = LocalizationManager.GetLocalizedText(NcResx.Search);
            _AdvancedClearButton.Text = LocalizationManager.GetLocalizedText(NcResx.Clear);
            _SaveFilterButton.Text = LocalizationManager.GetLocalizedText("SaveFilter");
            _SavedFiltersGroup.Text = LocalizationManager.GetLocalizedText("SavedFilters");
        }

        #endregion

        #region Properties

        /// <summary>
        /// The entity type the advanced filter is built for.
        /// </summary>
        public Type EntityType
        {
            get { return _EntityType; }
        }

        public Type DataType
        {
            get { return _DataType; }
        }

        public ISelectableTable Table
        {
            get { return _Table; }
        }

        public IAdvancedWhereFilter AdvancedFilter
        {
            get { return _AdvancedWhereFilter; }
        }

        #endregion

        #region General search

        /// <summary>
        /// The visible text properties of the DTO type that stand for a text property of the
        /// entity (their root property), which the general search can look in; the server
        /// searches the property it is given on the entity, so the entity's property is given.
        /// </summary>
        private static IList<PropertyItem> CreateSearchProperties(Type dataType, Type entityType)
        {
            List<PropertyItem> items = new List<PropertyItem>();
            if (dataType == null)
            {
                return items;
            }
            foreach (KeyValuePair<int, EntityAttributesData> pair in CollectionUtils.SortProperties(dataType))
            {
                PropertyInfo propertyInfo = pair.Value.PropertyInfo;
                string rootName = AttributeManager.Instance().RootPropertyNameAttributeValue(dataType, propertyInfo.Name);
                PropertyInfo rootProperty = rootName == null ? null : entityType == null ? propertyInfo : entityType.GetProperty(rootName);
                if (pair.Value.IsVisible && propertyInfo.PropertyType.Equals(typeof(string)) &&
                    rootProperty != null && rootProperty.PropertyType.Equals(typeof(string)))
                {
                    items.Add(new PropertyItem(LocalizationManager.GetLocalizedText(dataType.Name + propertyInfo.Name), rootProperty));
                }
            }
            return items;
        }

        /// <summary>
        /// Offers the properties for the general search, all of them chosen.
        /// </summary>
        public void BuildSearchPropertiesList(IList<PropertyItem> list)
        {
            _SearchProperties.Clear();
            _FieldsListBox.Items.Clear();
            foreach (PropertyItem item in list)
            {
                _SearchProperties.Add(item);
                _FieldsListBox.Items.Add(item.Caption, true);
            }
        }

        /// <summary>
        /// The text, where it must stand and the chosen properties; a text found in any of them
        /// selects the record.
        /// </summary>
        public SearchContext ExtractTextSearchData()
        {
            List<PropertyInfo> properties = new List<PropertyInfo>();
            for (int i = 0; i < _SearchProperties.Count; i++)
            {
                if (_FieldsListBox.GetItemChecked(i))
                {
                    properties.Add(_SearchProperties[i].PropertyInfo);
                }
            }
            SearchStringLocation location = _LocationRadioGroup.SelectedIndex == 0
                                                ? SearchStringLocation.AtStart
                                                : SearchStringLocation.AnyWhere;
            return new SearchContext(_SearchTextEdit.Text, location, SearchOperator.Or, properties);
        }

        /// <summary>
        /// Reports the search to the table, the search context as the event arguments.
        /// </summary>
        public void RefreshData(SearchContext searchContext)
        {
            ExceptionEventHandler.Run(RaiseRefreshData, this, searchContext);
        }

        private void OnSearchButtonClick(object sender, EventArgs e)
        {
            ExceptionEventHandler.Run(RaiseTextSearch, this, e);
            RefreshData(ExtractTextSearchData());
        }

        private void OnClearButtonClick(object sender, EventArgs e)
        {
            _SearchTextEdit.Text = string.Empty;
            RefreshData(ExtractTextSearchData());
        }

        private void OnSearchTextEditKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                OnSearchButtonClick(sender, e);
            }
        }

        #endregion

        #region Search by individual fields

        public FilterDescription ExtractAdvancedWhereFilterData(Type entityType)
        {
            return _AdvancedWhereFilter == null ? null : _AdvancedWhereFilter.ExtractData(entityType);
        }

        public void ClearAdvancedFilter()
        {
            if (_AdvancedWhereFilter != null)
            {
                _AdvancedWhereFilter.OnAdvancedCleanButtonClick();
            }
        }

        public void AdvancedSearchButtonPerformClick()
        {
            if (_AdvancedWhereFilter != null)
            {
                _AdvancedWhereFilter.OnAdvancedSearchButtonClick();
            }
        }

        /// <summary>
        /// Reloads the lists of the advanced filter that show records of the entity type, after
        /// such records were added or changed.
        /// </summary>
        public void RefreshFilterCollectionsData(Type entityTypeToRefresh)
        {
            if (_AdvancedWhereFilter != null)
            {
                _AdvancedWhereFilter.RefreshComboAndListBoxCollections(entityTypeToRefresh);
            }
        }

        public void ClearFilterSelection()
        {
            _SearchTextEdit.Text = string.Empty;
            ClearAdvancedFilter();
        }

        public SearchOperator GetSearchOperator()
        {
            return _OperatorRadioGroup.SelectedIndex == 1 ? SearchOperator.Or : SearchOperator.And;
        }

        public void SetLogicalOperator(bool isOrChecked)
        {
            _OperatorRadioGroup.SelectedIndex = isOrChecked ? 1 : 0;
        }

        #endregion

        #region Saved filters

        private IList LoadSavedFilters()
        {
            return new List<EntityFiltersDTO>(Remote.GetInstance().GetFiltersByUser(_EntityType));
        }

        /// <summary>
        /// Opens the add filter form on the search by individual fields as it stands; the saved
        /// filter joins the list.
        /// </summary>
        private void OnSaveFilterButtonClick(object sender, EventArgs e)
        {
            DictionaryMap<string, object> buildData = new DictionaryMap<string, object>();
            buildData.Put("FilterDescription", ExtractAdvancedWhereFilterData(_EntityType));
            buildData.Put("SystemObjectType", _EntityType);
            IEntityManageableWindowsComponent form = (IEntityManageableWindowsComponent)ANcFactory.Instance().CreateAddFilterForm(
                typeof(EntityFiltersEntity), null, true, false, buildData);
            form.RaiseRefreshData += delegate { _FiltersGrid.RefreshGridDataSourceAndSelectRow(LoadSavedFilters()); };
            form.ShowDialog();
        }

        /// <summary>
        /// Loads the chosen filter into the fields and searches with it.
        /// </summary>
        private void OnSavedFilterSelected(object sender, EventArgs e)
        {
            object filterId = _FiltersGrid.GetSelectedObjectId();
            if (filterId == null)
            {
                return;
            }
            FilterSearchResult result = Remote.GetInstance().LoadDtosByFilterId(_DataType, filterId);
            _AdvancedWhereFilter.LoadControls(result.FilterDescription);
            _AdvancedWhereFilter.RefreshData(result.FilterDescription);
        }

        /// <summary>
        /// Deletes the filter of the row after the user confirmed it; the filters of other users
        /// (shared with him) are not his to delete.
        /// </summary>
        private void OnSavedFilterDelete(object sender, EventArgs e)
        {
            object filterId = _FiltersGrid.GetSelectedObjectId();
            IMessageShowableComponent messages = _Table as IMessageShowableComponent;
            if (filterId == null || messages == null)
            {
                return;
            }
            if (!Remote.GetInstance().IsFilterDeletionAllowed(filterId))
            {
                messages.ShowInformationMessage(LocalizationManager.GetLocalizedText("MsgFilterDeletionNotAllowed"),
                                                LocalizationManager.GetLocalizedText(NcResx.Information));
                return;
            }
            if (new DeleteManager().Delete(filterId, typeof(EntityFiltersEntity), messages.ShowYesNoMessageBox))
            {
                _FiltersGrid.RemoveDataGridViewRow();
            }
        }

        #endregion
    }
}
