/*
 * Builds a search-filter form for an entity type as a four-column table of labels and input
 * controls, with one row group per filterable property, and converts between that form and a
 * FilterDescription. Build walks the entity's properties in name order and picks a check box, text
 * box, combo box, list box, lookup picker or date-interval selector for each one, based on the
 * property's type. ExtractData and LoadControls treat each control's Name as the property name:
 * ExtractData reads the inputs into FilterItems, and LoadControls clears the form and writes a
 * description back into it. Build must run before the other members, because they all walk
 * _TablePanel and only GenerateTable creates it. Search and refresh requests leave the control
 * through the RaiseSearch and RaiseRefreshData events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using log4net;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Presentation.Exceptions;
using SyvaRex.Client.Common.Presentation.UserControls;
using SyvaRex.Client.Common.Utils.Forms;
using SyvaRex.Client.Controls.Core.Core.Controls.Lookup;
using SyvaRex.Client.Presenters.Core.Presenters;
using SyvaRex.Client.Widgets.Core;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.Components;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.Settings;

namespace SyvaRex.Client.Controls.Core.Core.Controls.FilterControls
{
    public class AdvancedWhereFilter : UserControl, IAdvancedWhereWindowsFilter, IAdvancedWhereFilter
    {
        /// <summary>
        /// Shared logger for all instances of this control.
        /// </summary>
        private static readonly ILog _Log = LogManager.GetLogger(typeof(AdvancedWhereFilter));

        /// <summary>
        /// Pixel height given to each field row through an absolute RowStyle.
        /// </summary>
        private const int RowHeight = 26;

        /// <summary>
        /// Table column for labels; column 0 and column 3 are 13-pixel margins created by
        /// GenerateTable.
        /// </summary>
        private const int CDefaultLabelColumnIndex = 1;
        /// <summary>
        /// Table column for input controls, which takes the remaining width. Build also uses this
        /// value (2) as its first field row, because CreateTopPart takes rows 0 and 1.
        /// </summary>
        private const int CDefaultFieldColumnIndex = 2;

        /// <summary>
        /// Raised by RefreshData with the FilterDescription passed as the event argument.
        /// </summary>
        public event EventHandler RaiseRefreshData;
        /// <summary>
        /// Raised when the advanced search button is clicked, with a null argument.
        /// </summary>
        public event EventHandler RaiseSearch;

        /// <summary>
        /// Supplies the AND/OR search operator that ExtractData reads, and receives it back in
        /// LoadControls.
        /// </summary>
        private readonly IWindowsFilter _Owner;
        private readonly ApplicationSettings _ApplicationSettings;
        private readonly AdvancedWhereFilterPresenter _Presenter;

        /// <summary>
        /// Width of the label column, read from the search filter settings; GenerateTable uses it
        /// for column 1.
        /// </summary>
        private readonly float _LabelColumnWidth;

        /// <summary>
        /// Grows by RowHeight once for each field created, including list boxes that span three
        /// rows.
        /// </summary>
        private int _SumOfHeights;

        /// <summary>
        /// The table that holds every label and input; it is created in GenerateTable and scanned
        /// by every read, clear and load method.
        /// </summary>
        private TableLayoutPanel _TablePanel;
        /// <summary>
        /// Date intervals keyed by control name, collected during ExtractData and then handed to
        /// the presenter. The map is cleared at the start of each extraction, because Hashtable.Add
        /// throws on a repeated key.
        /// </summary>
        private readonly Hashtable _PropertyDateTimeNameToFromToDateListMap = new HashMap();

        private IContainer components;
        /// <summary>
        /// Shows each label's full localized text, which may be cut off when it is wider than the
        /// label column.
        /// </summary>
        private ToolTip _ToolTip;

        /// <summary>
        /// The label width is stored before the presenter is created and initialized, because
        /// GenerateTable reads it when the table is built.
        /// </summary>
        public AdvancedWhereFilter(IWindowsFilter owner, Type entityType, ApplicationSettings applicationSettings)
        {
            components = new Container();
            _Owner = owner;
            _ApplicationSettings = applicationSettings;

            _LabelColumnWidth = applicationSettings.SearchFilterSettings.LabelColumnWidth;

            InitializeComponent();
            _Presenter = new AdvancedWhereFilterPresenter(this, entityType);
            _Presenter.Initialize();
        }

        /// <summary>
        /// Resets every input in the table to the state ExtractData treats as "no condition". Any
        /// exception is shown in a message box instead of being propagated.
        /// </summary>
        public void OnAdvancedCleanButtonClick()
        {
            try
            {
                TableLayoutControlCollection panelControls = _TablePanel.Controls;

                //for each control in the panel on the filter
                foreach (Control control in panelControls)
                    CleanControls(control);
            }
            catch (Exception e)
            {
                ANcFactory.Instance().CreateSuperMessageBox(e.Message, e);
            }
        }

        /// <summary>
        /// Only the listed control types are reset; labels and panels pass through unchanged. An
        /// indeterminate check box and a selected index of -1 are exactly the states ExtractData
        /// skips.
        /// </summary>
        private static void CleanControls(object control)
        {
            if (control is NcTextEdit)//text box
                ((Control)control).Text = "";
            else if (control is NcCheckBox)// cehckboxlist / boolean
                ((NcCheckBox)control).CheckState = CheckState.Indeterminate;
            else if (control is IComboBox)// combobox
                ((IComboBox)control).SelectedIndex = -1;
            else if (control is NcSuperListBox) // listbox
                ((NcSuperListBox)control).SelectedIndex = -1;
            else if (control is LookupComboBox) //userControlPicker
                ((LookupComboBox)control).Clear();
            else if (control is NcSuperDateIntervalSelector)
                ((NcSuperDateIntervalSelector)control).Clear();
            else if (control is NcDateTimePicker)
                ((NcDateTimePicker)control).Clear();
        }

        /// <summary>
        /// Raises RaiseSearch through ExceptionEventHandler with no event arguments; subscribers
        /// are expected to call ExtractData themselves.
        /// </summary>
        public void OnAdvancedSearchButtonClick()
        {
            ExceptionEventHandler.Run(RaiseSearch, this, null);
        }

        /// <summary>
        /// iterate thru the control collection on panel and extract the fields data
        /// </summary>
        /// <param name="entityType"> </param>
        /// <returns></returns>
        public FilterDescription ExtractData(Type entityType)
        {
            // For each control, the Name is looked up as a property on entityType, and a
            // FilterItem is added under that property's name. Dictionary.Add throws if two
            // controls resolve to the same property.
            FilterDescription filterDescription = new FilterDescription();
            Dictionary<string, FilterItem> propertyFilterItemMap = new Dictionary<string, FilterItem>();
            // Cleared so that a second extraction does not hit duplicate keys from the previous
            // run.
            _PropertyDateTimeNameToFromToDateListMap.Clear();

            TableLayoutControlCollection panelControls = _TablePanel.Controls;

            //for each control in the panel on the filter
            foreach (Control control in panelControls)
            {
                if (control is NcTextEdit)  //text box
                {
                    string propertyName = ((NcTextEdit)control).Name;

                    object value = ((NcTextEdit)control).Value;
                    // For text, check box and combo box controls, a Name that does not match a
                    // property leaves propertyInfo null. Only the lookup branch checks for this
                    // and reports it explicitly.
                    PropertyInfo propertyInfo = entityType.GetProperty(propertyName);

                    // Skips null values and empty strings, but keeps other values such as a
                    // numeric 0. For example, "" adds nothing, while an int value of 5 adds
                    // FilterItem(int, 5).
                    if ((!(value is string) || !string.IsNullOrEmpty((string)value)) && value != null)
                        propertyFilterItemMap.Add(propertyInfo.Name,
                                                  new FilterItem(propertyInfo.PropertyType, value));
                }
                else if (control is NcCheckBox)
                {
                    //checkbox
                    if (((NcCheckBox)control).CheckState != CheckState.Indeterminate)
                    {
                        string propertyName = ((NcCheckBox)control).Name;
                        bool value = ((NcCheckBox)control).Checked;
                        PropertyInfo propertyInfo = entityType.GetProperty(propertyName);
                        propertyFilterItemMap.Add(propertyInfo.Name,
                                                  new FilterItem(propertyInfo.PropertyType, value));
                    }
                }
                else if (control is IComboBox)
                {
                    //combobox
                    string propertyName = ((IComboBox)control).Name;

                    int idx = ((IComboBox)control).SelectedIndex;

                    PropertyInfo propertyInfo = entityType.GetProperty(propertyName);

                    // Index -1 is the cleared state, so no condition is added.
                    if (idx != -1)
                    {
                        if (propertyInfo.PropertyType.IsEnum)
                        {
                            // Enum combos store the selected item object itself, which
                            // LoadControls later casts back to EnumObject.
                            object value = ((IComboBox)control).SelectedItem;
                            propertyFilterItemMap.Add(propertyInfo.Name,
                                                      new FilterItem(propertyInfo.PropertyType, value));
                        }
                        else
                        {
                            // Other combos store the selected value, which is the bound value
                            // member rather than the display text.
                            object value = ((IComboBox)control).SelectedValue;
                            propertyFilterItemMap.Add(propertyInfo.Name,
                                                      new FilterItem(propertyInfo.PropertyType, value));
                        }
                    }
                }
                else if (control is NcSuperListBox)
                {
                    //listbox
                    string propertyName = ((NcSuperListBox)control).Name;
                    bool includeBlanks = ((NcSuperListBox)control).IncludeBlanks;

                    ListBox.SelectedObjectCollection selectedItems = ((NcSuperListBox)control).SelectedItems;
                    PropertyInfo propertyInfo = entityType.GetProperty(propertyName);
                    FilterItem filterItem = new FilterItem(propertyInfo.PropertyType);

                    // Enum list boxes store the selected items themselves, while entity list boxes
                    // store each selected entity's Id. In both cases the item is added to the map
                    // only when at least one row is selected.
                    if (propertyInfo.PropertyType.IsEnum)
                    {
                        if (selectedItems != null && selectedItems.Count > 0)
                        {
                            foreach (object id in selectedItems)
                                filterItem.AddValue(id);

                            propertyFilterItemMap.Add(propertyInfo.Name, filterItem);
                        }
                    }
                    else
                    {
                        if (selectedItems != null && selectedItems.Count > 0)
                        {
                            foreach (IGenericBaseEntity entity in selectedItems)
                            {
                                filterItem.AddValue(entity.Id);
                            }
                            propertyFilterItemMap.Add(propertyInfo.Name, filterItem);
                        }
                    }
                    // ContainsBlanks is set after the item is added, but the map holds the same
                    // FilterItem object, so the flag still reaches the result. When nothing was
                    // selected, the item is not in the map and the flag goes nowhere.
                    if (includeBlanks)
                        filterItem.ContainsBlanks = true;
                }
                else if (control is LookupComboBox)
                {
                    //picker
                    string propertyName = ((LookupComboBox)control).Name;

                    // The lookup control keeps the chosen entity in its Tag; a null Tag means
                    // nothing was chosen.
                    IGenericBaseEntity entity = (IGenericBaseEntity)((LookupComboBox)control).Tag;
                    PropertyInfo propertyInfo = entityType.GetProperty(propertyName);

                    if (propertyInfo == null)
                        throw new InvalidDataException("The property based on control name: " + propertyName + " does not exist on: " + entityType.Name);
                    if (entity != null)
                        propertyFilterItemMap.Add(propertyInfo.Name,
                                                  new FilterItem(propertyInfo.PropertyType, entity.Id));
                }
                else if (control is NcSuperDateIntervalSelector)
                    ExtractDateInterval(control);
            }

            // The presenter turns the collected date intervals into FilterItems in
            // propertyFilterItemMap, checking them against entityType as it does so.
            AdvancedWhereFilterPresenter.ValidateByAddingDateTimeSearchValues(_PropertyDateTimeNameToFromToDateListMap.GetEnumerator(), entityType, propertyFilterItemMap);

            // The AND/OR choice belongs to the owner, not to any control in this table.
            SearchOperator searchOperator = _Owner.GetSearchOperator();

            filterDescription.Operator = searchOperator;
            filterDescription.Properties = propertyFilterItemMap;

            return filterDescription;
        }

        /// <summary>
        /// Records the control's interval under its Name. The name is used unchanged as the key, so
        /// the presenter can resolve it as a property name.
        /// </summary>
        private void ExtractDateInterval(object control)
        {
            NcSuperDateIntervalSelector nsdis = (NcSuperDateIntervalSelector)control;
            DateInterval dateInterval = nsdis.GetDateInterval();

            string propertyName = nsdis.Name;
            string valueToCompare = propertyName;

            _PropertyDateTimeNameToFromToDateListMap.Add(valueToCompare, dateInterval);
        }

        public void RefreshData(FilterDescription filterDescription)
        {
            // FilterDescription is passed as the EventArgs of an EventHandler, so it must derive
            // from EventArgs.
            RaiseRefreshData.Invoke(this, filterDescription);
        }

        /// <summary>
        /// iterates all the control collection and validate each control accordingly the strategy selected
        /// </summary>
        /// <returns></returns>
        public bool ValidateInputData()
        {
            // Validation is delegated to ValidatorUtils, which receives an enumerator over every
            // control in the table, labels and panels included.
            TableLayoutControlCollection panelControls = _TablePanel.Controls;
            return ValidatorUtils.ValidateInput(panelControls.GetEnumerator());
        }

        /// <summary>
        /// builds the DynamicAssembly Fields vertically for each property in class
        /// that is annotated with filterable attribute field
        /// </summary>
        /// <param name="entityListsMap">contains all enumeration and ManyToOne related list for filling the comboBoxes and listBoxes</param>
        /// <param name="entityType"></param>
        /// <param name="searchFilterLabelLength"></param>
        public void Build(Dictionary<string, IList> entityListsMap, Type entityType, int searchFilterLabelLength)
        {
            // Starts at 2 because CreateTopPart fills rows 0 and 1.
            int rowIndex = CDefaultFieldColumnIndex;

            // GenerateTable suspends layout on the new table; the matching ResumeLayout and
            // PerformLayout calls come at the end of this method, once every row has been added.
            GenerateTable();
            CreateTopPart();

            //order must be by string key
            SortedDictionary<string, PropertyInfo> classProperties = PropertiesCache.GetCachedProperties(entityType);

            foreach (PropertyInfo propertyInfo in classProperties.Values)
            {
                if (AttributeManager.Instance().FilterableFieldAttributeValue(entityType, propertyInfo.Name))
                {
                    // The resource key is the entity type name followed by the property name; for
                    // example, type Order with property Date uses the key "OrderDate".
                    string propertyNameGuiText = LocalizationManager.GetLocalizedText(entityType.Name + propertyInfo.Name);

                    KryptonLabel label = WidgetUtils.GetInstance().CreateLabel(propertyNameGuiText, rowIndex, searchFilterLabelLength);
                    _ToolTip.SetToolTip(label, propertyNameGuiText);
                    _TablePanel.Controls.Add(label, CDefaultLabelColumnIndex, rowIndex);

                    // CreateField may move rowIndex forward itself. A list box spans three rows,
                    // so CreateField adds two rows and two styles, and the style and increment
                    // here account for the third. For example, a list box starting at row 2 leaves
                    // rowIndex at 5.
                    CreateField(propertyInfo, ref rowIndex, entityListsMap, entityType);
                    _TablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, RowHeight));
                    rowIndex++;
                }
            }
            // Every field has now appended exactly one RowStyle per row it uses, so the style
            // count equals rowIndex when the bottom panel is drawn.
            DrawBottomPanel(ref rowIndex);

            _TablePanel.Dock = DockStyle.Fill;
            Width = 650; //letting the width =0 causes that the panel is not seen

            // The table becomes visible only once it is added to this control's Controls.
            Controls.Add(_TablePanel);

            _TablePanel.ResumeLayout(false);
            _TablePanel.PerformLayout();
        }

        /// <summary>
        /// Creates the controlls and inserts them as rows
        /// </summary>
        /// <param name="propertyInfo"></param>
        /// <param name="row"></param>
        /// <param name="entityListsMap">an map of enties to feed up comboboxes and listboxes</param>
        /// <param name="entityType"></param>
        private void CreateField(PropertyInfo propertyInfo, ref int row, Dictionary<string, IList> entityListsMap, Type entityType)
        {
            Type propertyType = propertyInfo.PropertyType;

            // The control type is chosen from the property type. A type that matches no branch
            // gets no control, but Build has already placed its label and still reserves its row.
            if (propertyType.Equals(typeof(bool)))
            {
                NcCheckBox checkBox = WidgetUtils.GetInstance().CreateCheckBox(components, propertyInfo, row);
                // The label column already shows the property name, so the check box carries no
                // text of its own.
                checkBox.Values.Text =  string.Empty;
                _TablePanel.Controls.Add(checkBox, CDefaultFieldColumnIndex, row);
                _SumOfHeights += RowHeight;
            }
            else if (propertyType.IsEnum)
            {
                string displayMember = (string)AttributeManager.Instance().DefaultAttributeValue(propertyInfo.PropertyType);

                // Enum choices are produced from the enum type with both the common and the
                // application localization resources, so their Name member holds localized text.
                IList enumerations = Remote.GetInstance().CreateEnumerationsList(propertyInfo.PropertyType,
                                                                                 LocalizationManager.
                                                                                     CommonLocalizationResourceManager,
                                                                                 LocalizationManager.
                                                                                     LocalizationResourceManager);

                // An attribute on the entity property chooses between a multi-select list box and
                // a single-select combo box.
                bool useListBoxOnFilterableField = AttributeManager.Instance().UseListBoxOnFilterableField(entityType, propertyInfo.Name);

                if (useListBoxOnFilterableField)
                {
                    NcSuperListBox listBox = WidgetUtils.GetInstance().CreateListBox(propertyInfo, displayMember, ref row);
                    listBox.DisplayMember = "Name";
                    listBox.ValueMember = "Id";
                    listBox.DataSource = enumerations;
                    listBox.SelectedIndex = -1;

                    _TablePanel.Controls.Add(listBox, CDefaultFieldColumnIndex, row);
                    // The list box spans this row and the next two, which is why row moves forward
                    // by 2 and two extra absolute row styles follow.
                    _TablePanel.SetRowSpan(listBox, 3);

                    row += 2;
                    _TablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, RowHeight));
                    _TablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, RowHeight));

                    _SumOfHeights += RowHeight;
                }
                else
                {
                    IComboBox comboBox = WidgetUtils.GetInstance().CreateManyToOneComboBox(propertyInfo, displayMember, row);

                    comboBox.DisplayMember = "Name";
                    comboBox.ValueMember = "Id";

                    _TablePanel.Controls.Add((Control)comboBox, CDefaultFieldColumnIndex, row);
                    _SumOfHeights += RowHeight;

                    //SetComboBoxDataSource must be called as the last one, after display and value member are set
                    WidgetUtils.GetInstance().SetComboBoxDataSource(enumerations, comboBox);
                }
            }
            else if ((propertyType == typeof(int)) ||
                     (propertyType == typeof(int?)) ||
                     (propertyType == typeof(short)) ||
                     (propertyType == typeof(short?)) ||
                     (propertyType == typeof(double?)) ||
                     (propertyType == typeof(double)) ||
                     (propertyType == typeof(decimal)) ||
                     (propertyType == typeof(decimal?)) ||
                     (propertyType == typeof(float)) ||
                     (propertyType == typeof(float?)) ||
                     (propertyType == typeof(Guid)) ||
                     (propertyType == typeof(byte)) ||
                     (propertyType == typeof(byte?)) ||
                     (propertyType == typeof(string)))
            {
                // Numeric, Guid and string properties all share a plain text box; LoadControls
                // uses the same type list when it writes values back.
                NcTextEdit textEdit = WidgetUtils.GetInstance().CreateTextEdit(components, propertyInfo, row);
                _TablePanel.Controls.Add(textEdit, CDefaultFieldColumnIndex, row);
                _SumOfHeights += RowHeight;
            }
            else if ((propertyType == typeof(DateTime)) ||
                     (propertyType == typeof(DateTime?)))
            {
                // Date properties are filtered by interval; ExtractData routes these controls to
                // ExtractDateInterval instead of building a FilterItem directly.
                NcSuperDateIntervalSelector dateIntervalSelector = WidgetUtils.GetInstance().CreateSuperDateIntervalSelector(propertyInfo, row, entityType);
                _SumOfHeights += RowHeight;
                _TablePanel.Controls.Add(dateIntervalSelector, CDefaultFieldColumnIndex, row);
            }
            else if (typeof(IGenericBaseEntity).IsAssignableFrom(propertyType))
            {
                // A lookup attribute naming a DTO type switches the field to a picker. Entities
                // without one are served from the preloaded lists in entityListsMap.
                Type defaultDtoType = AttributeManager.Instance().LookupAttributeValue(entityType, propertyInfo.Name);
                string displayMember = (string)AttributeManager.Instance().DefaultAttributeValue(propertyInfo.PropertyType);

                if (defaultDtoType != null)
                {
                    LookupComboBox lookupComboBox = WidgetUtils.GetInstance().CreateLookup(propertyInfo, row);
                    lookupComboBox.ManyToOneEntityType = propertyType;
                    lookupComboBox.ManyToOneDtoType = defaultDtoType;
                    lookupComboBox.ManyToOnePropertyName = displayMember;
                    _TablePanel.Controls.Add(lookupComboBox, CDefaultFieldColumnIndex, row);
                    _SumOfHeights += RowHeight;
                }
                else
                {
                    IList entities;

                    // The map key is the property type's full name followed by the property name,
                    // the same format FindEntityList splits apart. If the key is missing, entities
                    // stays null.
                    entityListsMap.TryGetValue((propertyInfo.PropertyType.FullName + propertyInfo.Name), out entities);

                    bool useListBoxOnFilterableField = AttributeManager.Instance().UseListBoxOnFilterableField(entityType, propertyInfo.Name);

                    if (useListBoxOnFilterableField)
                    {
                        NcSuperListBox listBox = WidgetUtils.GetInstance().CreateListBox(propertyInfo, displayMember, ref row);
                        listBox.DataSource = entities;
                        listBox.SelectedIndex = -1;
                        _TablePanel.Controls.Add(listBox, CDefaultFieldColumnIndex, row);
                        _TablePanel.SetRowSpan(listBox, 3);
                        row += 2;
                        _TablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, RowHeight));
                        _TablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, RowHeight));
                        _SumOfHeights += RowHeight;
                    }
                    else
                    {
                        IComboBox comboBox = WidgetUtils.GetInstance().CreateManyToOneComboBox(propertyInfo, displayMember, row);
                        _TablePanel.Controls.Add((Control)comboBox, CDefaultFieldColumnIndex, row);
                        _SumOfHeights += RowHeight;
                        WidgetUtils.GetInstance().SetComboBoxDataSource(entities, comboBox);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes a ComboBox or a ListBox when the entity's data was changed (added, edited) on a dialog
        /// </summary>
        /// <param name="entityTypeToRefresh"></param>
        public void RefreshComboAndListBoxCollections(Type entityTypeToRefresh)
        {
            // Uses the presenter's current lists, which are expected to already hold the reloaded
            // data for entityTypeToRefresh.
            Dictionary<string, IList> entityListsMap = _Presenter.EntityLists;

            // BoxData carries the new list and the name of the control it belongs to. A null
            // result means no list for this type exists, and nothing is changed.
            BoxData boxData = FindEntityList(entityListsMap, entityTypeToRefresh);
            bool found = boxData != null;
            if (found)
            {
                TableLayoutControlCollection panelControls = _TablePanel.Controls;

                //for each control in the panel on the filter
                foreach (Control control in panelControls)
                {
                    // Only NcComboBox instances are matched here, not every IComboBox that
                    // ExtractData handles.
                    if (control is NcComboBox)
                    {
                        NcComboBox nc = (NcComboBox)control;
                        if (boxData.BoxName.Equals(nc.Name))
                        {
                            ((IList)nc.DataSource).Clear();
                            WidgetUtils.GetInstance().SetComboBoxDataSource(boxData.DataSource, nc);
                        }
                    }
                    else if (control is NcSuperListBox)
                    {
                        NcSuperListBox nc = (NcSuperListBox)control;
                        if (boxData.BoxName.Equals(nc.Name))
                        {
                            ((IList)nc.DataSource).Clear();
                            nc.DataSource = boxData.DataSource;
                            // Rebinding can select the first row, so the selection is reset to the
                            // cleared state.
                            nc.SelectedIndex = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// iterate thru the collection to locate the collection for that type
        /// </summary>
        /// <param name="entityListsMap"></param>
        /// <param name="entityTypeToRefresh"></param>
        /// <returns></returns>
        private static BoxData FindEntityList(IEnumerable<KeyValuePair<string, IList>> entityListsMap, Type entityTypeToRefresh)
        {
            // Returns only the first entry whose key starts with the type's full name. The rest of
            // the key is the property name, which is also the control's Name. For example, the key
            // "Ns.Customer" followed by "Buyer" yields the box name "Buyer".
            foreach (KeyValuePair<string, IList> keyValuePair in entityListsMap)
            {
                string key = keyValuePair.Key;
                if (key.StartsWith(entityTypeToRefresh.FullName))
                {
                    string boxName = key.Substring(entityTypeToRefresh.FullName.Length, key.Length - entityTypeToRefresh.FullName.Length);
                    return new BoxData(keyValuePair.Value, boxName);
                }
            }
            return null;
        }

        /// <summary>
        /// Loads the controlls that were put in collection panel tablelayout panel by extracting its values from filterDescription
        /// </summary>
        public void LoadControls(FilterDescription filterDescription)
        {
            // Clearing first leaves every control that has no entry in filterDescription in its
            // empty state.
            OnAdvancedCleanButtonClick();

            TableLayoutControlCollection panelControls = _TablePanel.Controls;

            //for each control in the panel on the filter
            foreach (Control control in panelControls)
            {
                string propertyName = control.Name;
                FilterItem filterItem;
                // Controls are matched by Name to the description's keys; labels and panels
                // normally find no entry and are skipped.
                filterDescription.Properties.TryGetValue(propertyName, out filterItem);

                if (filterItem != null)
                {
                    Type propertyType = filterItem.PropertyType;
                    if (control is NcCheckBox) //checkbox
                    {
                        NcCheckBox checkBox = (NcCheckBox)control;
                        // Single-value controls read only the first value; an empty Values list
                        // would throw here.
                        object val = filterItem.Values[0];
                        if (val != null)
                        {
                            // Both CheckState and Checked are set, so a stored false shows as
                            // unchecked rather than staying indeterminate.
                            checkBox.CheckState = ((bool)val ? CheckState.Checked : CheckState.Unchecked);
                            checkBox.Checked = (bool)val;
                        }
                    }
                    else if (control is IComboBox)//combobox
                    {
                        IComboBox comboBox = (IComboBox)control;
                        object val = filterItem.Values[0];
                        if (val != null)
                        {
                            if (filterItem.PropertyType.IsEnum)
                            {
                                EnumObject enumObject = (EnumObject)val;

                                //special case for the blank / non blanks options
                                if (enumObject.Id.Equals("(NonBlanks)") || enumObject.Id.Equals("(Blanks)"))
                                    comboBox.Text = (string)enumObject.Id;
                                else
                                    comboBox.SelectedItem = enumObject;
                            }
                            else
                            {
                                if (val.Equals("(NonBlanks)") || val.Equals("(Blanks)"))
                                    comboBox.Text = (string)val;
                                else
                                    comboBox.SelectedValue = val;
                            }
                        }
                    }
                    else if (control is LookupComboBox) // picker
                    {
                        LookupComboBox lookupComboBox = (LookupComboBox)control;
                        object val = filterItem.Values[0];
                        if (val != null)
                            lookupComboBox.SelectedEntityId = val;
                    }
                    else if (control is NcSuperListBox) //listbox
                    {
                        NcSuperListBox listBox = (NcSuperListBox)control;

                        if (filterItem.PropertyType.IsEnum)
                            listBox.SelectEnumerations(filterItem.PropertyType, filterItem.Values);
                        else
                            listBox.SelectEntities(filterItem.Values);

                        // Restores the blanks option that ExtractData stored in ContainsBlanks.
                        listBox.IncludeBlanks = filterItem.ContainsBlanks;
                    }
                    else if (control is NcSuperDateIntervalSelector)
                    {
                        NcSuperDateIntervalSelector dateIntervalSelector = (NcSuperDateIntervalSelector)control;
                        // Unlike the other branches, an empty Values list is tolerated here and
                        // treated as no interval.
                        object val = filterItem.Values.Count == 0 ? null : filterItem.Values[0];
                        if (val != null)
                            dateIntervalSelector.SetDateInterval((DateInterval)val);
                    }
                    else if (control is NcTextEdit)     //textEdit
                    {
                        NcTextEdit textEdit = (NcTextEdit)control;
                        object val = filterItem.Values[0];
                        // Only the property types that CreateField gives a text box are written
                        // back; a null value clears the text.
                        if ((propertyType == typeof(int)) ||
                            (propertyType == typeof(int?)) ||
                            (propertyType == typeof(short)) ||
                            (propertyType == typeof(short?)) ||
                            (propertyType == typeof(double?)) ||
                            (propertyType == typeof(double)) ||
                            (propertyType == typeof(decimal)) ||
                            (propertyType == typeof(decimal?)) ||
                            (propertyType == typeof(float)) ||
                            (propertyType == typeof(float?)) ||
                            (propertyType == typeof(Guid)) ||
                            (propertyType == typeof(byte)) ||
                            (propertyType == typeof(byte?)) ||
                            (propertyType == typeof(string)))
                        {
                            textEdit.Text = val == null ? string.Empty : val.ToString();
                        }
                    }
                }
            }
            // True selects OR, false selects AND.
            _Owner.SetLogicalOperator(filterDescription.Operator == SearchOperator.Or);
        }

        /// <summary>
        /// Appends a 10-pixel spacer row and then a 35-pixel row holding a panel that spans the
        /// label and field columns. Because of the pre-increment, the panel sits one row past
        /// rowIndex. For example, with rowIndex 6 the spacer style lands on row 6 and the panel on
        /// row 7.
        /// </summary>
        private void DrawBottomPanel(ref int row)
        {
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            _TablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 10));
            _TablePanel.Controls.Add(panel, CDefaultLabelColumnIndex, ++row);
            _TablePanel.SetColumnSpan(panel, 2);
            _TablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 35));
        }

        /// <summary>
        /// Fills rows 0 and 1 with 10-pixel and 25-pixel styles, which is why the first field row
        /// in Build is 2.
        /// </summary>
        private void CreateTopPart()
        {
            Panel panel = new Panel();
            _TablePanel.Controls.Add(panel, CDefaultFieldColumnIndex, 0);
            _TablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 10));

            _TablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25));
        }

        /// <summary>
        /// Creates the four-column table: a 13-pixel margin, the label column sized from settings,
        /// the field column taking 100 percent of the rest, and a second 13-pixel margin. Layout
        /// stays suspended until Build resumes it. This method also sets scaling and scrolling on
        /// the control itself.
        /// </summary>
        protected virtual TableLayoutPanel GenerateTable()
        {
            _TablePanel = new TableLayoutPanel();
            _TablePanel.SuspendLayout();

            _TablePanel.AutoScroll = true;
            _TablePanel.ColumnCount = 4;
            _TablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 13));
            _TablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, _LabelColumnWidth));
            _TablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _TablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 13));

            _TablePanel.Location = new System.Drawing.Point(3, 3);
            _TablePanel.Name = "_TablePanel";
            _TablePanel.TabIndex = 0;

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            return _TablePanel;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes the tooltip created with that container.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            _ToolTip = new ToolTip(components);
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "AdvancedWhereFilter";
            ResumeLayout(false);
        }

        /// <summary>
        /// Pairs a reloaded entity list with the Name of the combo box or list box it feeds, as
        /// decoded by FindEntityList.
        /// </summary>
        private class BoxData
        {
            private readonly IList _DataSource;
            private readonly string _BoxName;

            public BoxData(IList dataSource, string boxName)
            {
                _DataSource = dataSource;
                _BoxName = boxName;
            }

            public IList DataSource
            {
                get { return _DataSource; }
            }

            public string BoxName
            {
                get { return _BoxName; }
            }
        }
    }
}
