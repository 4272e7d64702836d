/*
 * Builds a form for saving a search filter, with an extra tab holding one date-interval editor for
 * each DateTime property of a filter description, and reads those editors back into a map. The
 * constructor takes the FilterDescription and SystemObjectType from the build data, passes them to
 * the ManageFilterPresenter made in CreatePresenter, and prefills the name and description.
 * GenerateCustomTabView walks the filter properties, and CreateComponent adds one panel row per
 * qualifying property while adding its height to _HeightsSum. ExtractAdditionalCustomData later
 * reads each editor's tag, combo and pickers to produce either a period key or a DateInterval per
 * property.
 */
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Client.Controls.Core.Core.Controls.FilterControls;
using SyvaRex.Client.Widgets.Core;
using SyvaRex.Client.Widgets.Dx;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Data.Core.Components;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Client.Controls.Dx.Core.Forms;
using System.Collections;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SyvaRex.Client.Presenters.Core.Presenters;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Common.Core.Localization;
using NcTextEdit = SyvaRex.Client.Widgets.Dx.NcTextEdit;
using NcExpandableMemoEdit = SyvaRex.Client.Widgets.Dx.NcExpandableMemoEdit;

namespace SyvaRex.Client.Controls.Core.Core.Forms
{
    public partial class AddFilterForm : GenericEntityForm, IAddFilterForm
    {
        /// <summary>
        /// Single-column panel filled by GenerateCustomTabView, with one absolute-height row per
        /// date-interval component.
        /// </summary>
        private TableLayoutPanel _dateIntervalPanel;
        /// <summary>
        /// Running total of the heights of the components added by CreateComponent, used to size
        /// the panel.
        /// </summary>
        private int _HeightsSum;

        /// <summary>
        /// Relies on _Presenter already existing here, since the constructor body reads its
        /// AdditionalBuildData.
        /// </summary>
        public AddFilterForm(Type entityType, object idEntity, bool addMode, bool copyMode,
            DictionaryMap<string, object> additionalBuildData)
            : base(entityType, idEntity, addMode, copyMode, additionalBuildData) {

            // The casts assume the caller stored a FilterDescription and a Type under these keys;
            // a value of another type throws InvalidCastException.
            FilterDescription fd = (FilterDescription)additionalBuildData["FilterDescription"];
            Type systemObjectType = (Type)this._Presenter.AdditionalBuildData["SystemObjectType"];

            ((ManageFilterPresenter)this._Presenter).FilterDescription = fd;
            ((ManageFilterPresenter)this._Presenter).SystemObjType = systemObjectType;
            
            // These casts assume the form built controls named Name and Description with these
            // editor types.
            NcTextEdit name = (NcTextEdit)this.FindControlByName("Name");

            NcExpandableMemoEdit description = (NcExpandableMemoEdit)this.FindControlByName("Description");

            // Type name plus the first four hex characters of a fresh GUID, e.g. "Invoice 3f2a",
            // so repeated filters for one type rarely share a default name.
            name.Text = systemObjectType.Name + " " + Guid.NewGuid().ToString().Substring(0, 4);

            description.Text = systemObjectType.Name;
        }

        protected override void CreatePresenter(Type entityType, object idEntity, bool addMode, bool copyMode, DictionaryMap<string, object> additionalBuildData) {
            // The presenter always edits EntityFiltersEntity, whatever entityType the form was
            // given.
            _Presenter = new ManageFilterPresenter(this, typeof(EntityFiltersEntity), idEntity,
                addMode, copyMode, additionalBuildData);
            _Presenter.Initialize();
        }

        protected override string CreateTabName() {
            return "DateIntervalFilterPage";
        }

        protected override Control GenerateCustomTabView() {
            Type systemObjectType = (Type)this._Presenter.AdditionalBuildData["SystemObjectType"];

            _dateIntervalPanel = new TableLayoutPanel();
            _dateIntervalPanel.SuspendLayout();
            _dateIntervalPanel.AutoScroll = true;
            _dateIntervalPanel.ColumnCount = 1;
            _dateIntervalPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            IList intervals;
            // Returns a map from each known interval to its period string and fills intervals,
            // which becomes the combo box data source.
            DictionaryMap<DateInterval, string> dateIntervals = DateIntervalUtils.GetDateIntervalItems(out intervals);

            FilterDescription fd = (FilterDescription)_Presenter.AdditionalBuildData["FilterDescription"];

            int row = 0;
            // row is threaded through CreateComponent, which returns it advanced only when it
            // added a component.
            foreach (KeyValuePair<string, FilterItem> kv in fd.Properties) {
                string propertyName = kv.Key;
                Type propertyType = kv.Value.PropertyType;

                row = CreateComponent(dateIntervals, intervals, kv.Value.Values, propertyType, propertyName, systemObjectType, row);
            }
            // Adds 2 pixels per gap between rows; e.g. three 60-pixel components give 180 + 2 * 2
            // = 184.
            _dateIntervalPanel.Height = _HeightsSum + (row - 1) * 2;
            _dateIntervalPanel.ResumeLayout(false);
            _dateIntervalPanel.PerformLayout();

            _dateIntervalPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            // With no DateTime property carrying a DateInterval, nothing was added and no custom
            // tab is returned.
            if (_dateIntervalPanel.Controls.Count != 0) {
                return _dateIntervalPanel;
            }
            return null;
        }
                
        /// <param name="row">The row where this component will be added.</param>
        private int CreateComponent(DictionaryMap<DateInterval, string> dateIntervals, IList intervals, IList values,
            Type propertyType, string propertyName, Type systemObjectType, int row) {

            //it means that it will be a DateInterval component
            if (values.Count > 0) {
                // Only DateTime or DateTime? properties whose first value is a DateInterval get an
                // editor; any other property is skipped and row stays the same.
                if (propertyType.Equals(typeof(DateTime)) || propertyType.Equals(typeof(Nullable<DateTime>))) {
                    DateInterval di;
                    if (values[0] is DateInterval) {

                        di = (DateInterval)values[0];

                        DateIntervalFilterComponent container = new DateIntervalFilterComponent();
                        // The tag carries the property type and name, which
                        // ExtractAdditionalCustomData uses as the result key.
                        container.Tag = new PropertyInfoLight(propertyType, propertyName);
                        container.Name = propertyName;
                        container.Dock = DockStyle.Fill;
                        container.GroupBoxLabel.Text = LocalizationManager.GetLocalizedText(systemObjectType.Name + propertyName);

                        container.PeriodComboBox.DataSource = intervals;
                        container.PeriodComboBox.DisplayMember = "Value";
                        container.PeriodComboBox.ValueMember = "Key";
                        // Keeps the radio buttons in step with the combo: any period text selects
                        // period mode, empty text selects explicit dates.
                        container.PeriodComboBox.TextChanged += (c, e) => {
                            container.PeriodRadioButton.Checked = !String.IsNullOrEmpty(container.PeriodComboBox.Text);
                            container.DateIntervalRadioButton.Checked = String.IsNullOrEmpty(container.PeriodComboBox.Text);
                        };

                        _dateIntervalPanel.Controls.Add(container, 1, row);
                        _dateIntervalPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, container.Height));
                        _HeightsSum += container.Height;

                        NcDateTimePicker fromDT = container.FromDateTimePicker;
                        NcDateTimePicker.SetFormat(systemObjectType, propertyName, fromDT);
                        // Both pickers start at DateTime.MinValue and keep it when the interval
                        // has no matching date.
                        fromDT.Value = new Nullable<DateTime>(DateTime.MinValue);

                        NcDateTimePicker toDT = container.ToDateTimePicker;
                        NcDateTimePicker.SetFormat(systemObjectType, propertyName, toDT);
                        toDT.Value = new Nullable<DateTime>(DateTime.MinValue);
                        
                        if (di.FromDate != null) {
                            // For DateTime? the value is rewrapped after setting the format again;
                            // for plain DateTime FromDate is assigned directly.
                            if (propertyType.Equals(typeof(Nullable<DateTime>))) {
                                if (di.FromDate != null) {
                                    NcDateTimePicker.SetFormat(systemObjectType, propertyName, fromDT);
                                    fromDT.Value = new Nullable<DateTime>(di.FromDate.Value);
                                }
                            } else {
                                fromDT.Value = di.FromDate;
                            }
                        }

                        // Same handling as FromDate, applied to the upper bound.
                        if (di.ToDate != null) {
                            if (propertyType.Equals(typeof(Nullable<DateTime>))) {
                                if (di.ToDate != null) {
                                    NcDateTimePicker.SetFormat(systemObjectType, propertyName, toDT);
                                    toDT.Value = new Nullable<DateTime>(di.ToDate.Value);
                                }
                            } else {
                                toDT.Value = di.ToDate;
                            }
                        }

                        // Advanced only after a component has been placed, so the next component
                        // lands in the following row.
                        row++;

                        // The period string for this interval; null clears the selection, leaving
                        // the component in explicit-date mode.
                        String period = dateIntervals[di];
                        if (period == null){
                            container.PeriodComboBox.SelectedIndex = -1;
                        }else{
                            container.PeriodComboBox.SelectedValue = period;
                        }

                        // Sets the radio state from the final selection, since the TextChanged
                        // handler may have fired while the data source and selection were being
                        // set up.
                        container.PeriodRadioButton.Checked = container.PeriodComboBox.SelectedItem != null;
                        container.DateIntervalRadioButton.Checked = container.PeriodComboBox.SelectedItem == null;
                    }
                }
            }
            return row;
        }

        public DictionaryMap<PropertyInfoLight, object> ExtractAdditionalCustomData() {
            DictionaryMap<PropertyInfoLight, object> customData = new DictionaryMap<PropertyInfoLight, object>();
            // Without a custom tab there are no date editors, so an empty map is returned.
            if (_CustomTabView == null) {
                return customData;
            }
            //since the results taken from the FromDateTimePicker are not actual until the grid won't lose the focus
            this.Validate();
            // The custom tab is the TableLayoutPanel from GenerateCustomTabView, so its Controls
            // can be cast to TableLayoutControlCollection.
            TableLayoutControlCollection tableLayoutControllers = (TableLayoutControlCollection)_CustomTabView.Controls;
            foreach (var tableLayoutController in tableLayoutControllers) {
                if (tableLayoutController is DateIntervalFilterComponent) {
                    DateIntervalFilterComponent container = (DateIntervalFilterComponent)tableLayoutController;
                    int selectedIndex = container.PeriodComboBox.SelectedIndex;
                    PropertyInfoLight propertyInfoLight = (PropertyInfoLight)container.Tag;

                    // A period is stored only when an item is selected and period mode is on; the
                    // stored value is the combo's SelectedValue, taken from the item's Key.
                    if (selectedIndex != -1 && container.PeriodRadioButton.Checked) {
                        Object period = container.PeriodComboBox.SelectedValue;
                        customData.Put(propertyInfoLight, period);
                    } else {
                        // A property is left out when both pickers are empty; otherwise a
                        // DateInterval is built from both values, and either bound may be null.
                        if (container.FromDateTimePicker.Value == null && container.ToDateTimePicker.Value == null) {
                            continue;
                        }
                        customData.Put(propertyInfoLight, new DateInterval(container.FromDateTimePicker.Value, container.ToDateTimePicker.Value));
                    }
                }
            }
            // Keys are the components' PropertyInfoLight tags; values are either a period key or a
            // DateInterval.
            return customData;
        }        
    }
}
