/*
 * A user control for choosing a from/to date pair with two NcDateTimePicker controls, either typed
 * in, picked from a menu of predefined intervals, or shifted one step backward or forward. Each
 * menu click asks DateIntervalUtils for the interval matching its CoreEnums.Interval member and
 * hands it to SetDateInterval, which writes both pickers. GetDateInterval reads the pickers back
 * into a DateInterval. Empty ends are held in the pickers as DateTime.MinValue, and
 * GetDateInterval turns that value back into null. The methods at the end tie the control to an
 * entity property whose name comes from the control's Name, for loading, change detection and
 * extraction.
 */
using System;
using System.Windows.Forms;
using log4net;
using SyvaRex.Client.Properties;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Enums;
using SyvaRex.Server.Data.Core.Components;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Utils;

namespace SyvaRex.Client.Widgets.Core
{
    public partial class NcSuperDateIntervalSelector
        : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first because it creates the menu items and buttons that
        /// the following lines relabel and subscribe to; the localized text replaces the text set
        /// in the designer.
        /// </summary>
        public NcSuperDateIntervalSelector()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // The enum member's name, such as "Yesterday", is the key given to the localization
            // lookup, so renaming a member changes which text is shown.
            _YesterdayToolStripMenuItem.Text = 
                LocalizationManager.GetLocalizedText(CoreEnums.Interval.Yesterday.ToString());
            _YesterdayToolStripMenuItem.Click +=
                OnYesterdayClick;            

            _TodayToolStripMenuItem.Text =
                LocalizationManager.GetLocalizedText(CoreEnums.Interval.Today.ToString());
            _TodayToolStripMenuItem.Click +=
                OnTodayClick;

            _TomorrowToolStripMenuItem.Text =
                LocalizationManager.GetLocalizedText(CoreEnums.Interval.Tomorrow.ToString());
            _TomorrowToolStripMenuItem.Click +=
                OnTomorrowClick;

            _LastWeekToolStripMenuItem.Text =
                LocalizationManager.GetLocalizedText(CoreEnums.Interval.LastWeek.ToString());
            _LastWeekToolStripMenuItem.Click +=
                OnLastWeekClick;

             _CurrentWeekToolStripMenuItem.Text =
                 LocalizationManager.GetLocalizedText(CoreEnums.Interval.CurrentWeek.ToString());
             _CurrentWeekToolStripMenuItem.Click +=
                 OnCurrentWeekClick;

            _NextWeekToolStripMenuItem.Text =
                LocalizationManager.GetLocalizedText(CoreEnums.Interval.NextWeek.ToString());
            _NextWeekToolStripMenuItem.Click +=
                OnNextWeekClick;

            _LastMonthToolStripMenuItem.Text =
                LocalizationManager.GetLocalizedText(CoreEnums.Interval.LastMonth.ToString());
            _LastMonthToolStripMenuItem.Click +=
                OnLastMonthClick;

            _CurrentMonthToolStripMenuItem.Text =
                LocalizationManager.GetLocalizedText(CoreEnums.Interval.CurrentMonth.ToString());
            _CurrentMonthToolStripMenuItem.Click +=
                OnCurrentMonthClick;

            _NextMonthToolStripMenuItem.Text =
                LocalizationManager.GetLocalizedText(CoreEnums.Interval.NextMonth.ToString());
            _NextMonthToolStripMenuItem.Click +=
                OnNextMonthClick;

            _LastYearToolStripMenuItem.Text =
                LocalizationManager.GetLocalizedText(CoreEnums.Interval.LastYear.ToString());
            _LastYearToolStripMenuItem.Click +=
                OnLastYearClick;

            _CurrentYearToolStripMenuItem.Text =
                LocalizationManager.GetLocalizedText(CoreEnums.Interval.CurrentYear.ToString());
            _CurrentYearToolStripMenuItem.Click +=
                OnCurrentYearClick;

            _NextYearToolStripMenuItem.Text =
                LocalizationManager.GetLocalizedText(CoreEnums.Interval.NextYear.ToString());
            _NextYearToolStripMenuItem.Click +=
                OnNextYearClick;

            _MoveDateTimeIntervalBackButton.Click += OnPreviousClick;
            _MoveDateTimeIntervalForwardButton.Click += OnNextClick;
        }

        /// <summary>
        /// Shows or hides the whole table layout panel, which holds both pickers, the "to" label
        /// and the tool strip, not only the buttons.
        /// </summary>
        public void AdditionalButtonVisible(bool enabled)
        {
            this._MainTableLayoutPanel.Visible = enabled;
        }

        #region Properties

        /// <summary>
        /// This constructor only registers the control with the container and builds the designer
        /// layout; it does not localize the menu texts or attach any Click handlers.
        /// </summary>
        public NcSuperDateIntervalSelector(
            System.ComponentModel.IContainer container)
        {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Write-only; the same format goes to both pickers.
        /// </summary>
        public DateTimePickerFormat Format
        {
            set
            {
                this._FromDateTimePicker.Format = value;
                this._ToDateTimePicker.Format = value;
            }
        }

        public string CustomFormat
        {
            set
            {
                this._FromDateTimePicker.CustomFormat = value;
                this._ToDateTimePicker.CustomFormat = value;
            }
        }

        /// <summary>
        /// The getter returns the picker's value directly. The setter stores null as a DateTime
        /// built from DateTime.MinValue's ticks, which GetDateInterval later reads as an open end.
        /// </summary>
        public Nullable<DateTime> FromValue
        {
            get
            {
                return this._FromDateTimePicker.Value;
            }

            set
            {
                if (!value.HasValue)
                {
                    this._FromDateTimePicker.Value = 
                        new DateTime(DateTime.MinValue.Ticks);
                }
                else
                {
                     this._FromDateTimePicker.Value = value;
                }
            }
        }

        public Nullable<DateTime> ToValue
        {
            get
            {
                return this._ToDateTimePicker.Value;
            }

            set
            {
                if (!value.HasValue)
                {
                    this._ToDateTimePicker.Value = 
                        new DateTime(DateTime.MinValue.Ticks);
                }
                else
                {
                     this._ToDateTimePicker.Value = value;
                }
            }
        }

        /// <summary>
        /// A null value resets the minimum to DateTimePicker.MinimumDateTime, the lowest date the
        /// WinForms picker accepts.
        /// </summary>
        public Nullable<DateTime> FromMinDate
        {
            get
            {
                return this._FromDateTimePicker.MinDate;                
            }
            set
            {                
                this._FromDateTimePicker.MinDate = value.HasValue ?                    
                    value.Value : DateTimePicker.MinimumDateTime;
            }
        }

        public Nullable<DateTime> ToMinDate
        {
            get
            {
                return this._ToDateTimePicker.MinDate;
            }
            set
            {
                this._ToDateTimePicker.MinDate = value.HasValue ?
                    value.Value : DateTimePicker.MinimumDateTime;
            }
        }

        /// <summary>
        /// SetDateInterval switches AllowNull on when it clears a picker, so this can become true
        /// without a caller setting it.
        /// </summary>
        public bool FromAllowNull
        {
            get
            {
                return this._FromDateTimePicker.AllowNull;
            }
            set
            {
                this._FromDateTimePicker.AllowNull = value;
            }
        }

        public bool ToAllowNull
        {
            get
            {
                return this._ToDateTimePicker.AllowNull;
            }
            set
            {
                this._ToDateTimePicker.AllowNull = value;
            }
        }

        #endregion

        #region Event Handlers

        private void OnYesterdayClick(object sender, EventArgs e)
        {
            SetDateInterval(DateIntervalUtils.GetDateInterval(
                CoreEnums.Interval.Yesterday));
        }

        /// <summary>
        /// Builds an interval from the two pickers. Each end that holds a value other than
        /// DateTime.MinValue is rebuilt with milliseconds set to 0. Any other end becomes null, so
        /// the result may be open on either side.
        /// </summary>
        public DateInterval GetDateInterval()
        {
            Nullable<DateTime> from = this.FromValue;
            if (from.HasValue && !from.Equals(DateTime.MinValue))
            {
                // For example, 10:15:30.250 becomes 10:15:30.000. This constructor also leaves the
                // Kind as Unspecified.
                from = new DateTime(
                    from.Value.Year,
                    from.Value.Month,
                    from.Value.Day,
                    from.Value.Hour,
                    from.Value.Minute,
                    from.Value.Second,
                    0);
            }
            else
                from = null;

            Nullable<DateTime> to = this.ToValue;
            if (to.HasValue && !to.Equals(DateTime.MinValue))
            {
                to = new DateTime(
                    to.Value.Year,
                    to.Value.Month,
                    to.Value.Day,
                    to.Value.Hour,
                    to.Value.Minute,
                    to.Value.Second,
                    0);
            }
            else
                to = null;
           

            DateInterval dateInterval = new DateInterval(from, to);
            return dateInterval;
        }

        /// <summary>
        /// Writes an interval into both pickers. A null interval, or a null end, clears that
        /// picker: AllowNull is switched on, and the value passes through DateTime.Now before
        /// ending on DateTime.MinValue, the value GetDateInterval reads as an open end.
        /// </summary>
        public void SetDateInterval(DateInterval dateInterval)
        {
            if (dateInterval == null)
            {
                this._FromDateTimePicker.AllowNull = true;
                this._FromDateTimePicker.Value = DateTime.Now;
                this._FromDateTimePicker.Value = DateTime.MinValue;
            }
            else
            {
                // An end equal to DateTime.MinValue is shown as DateTimePicker.MinimumDateTime
                // instead of being cleared. It then reads back through GetDateInterval as that
                // real date, not null.
                if ((dateInterval.FromDate.HasValue) && 
                    (dateInterval.FromDate.Value.CompareTo(DateTime.MinValue) == 0))
                {
                    this._FromDateTimePicker.Value = DateTimePicker.MinimumDateTime;
                }
                else if (dateInterval.FromDate.HasValue)
                {
                    // CompareTo returns -1 or 0 for a date on or before MinimumDateTime, and both
                    // are below 1, so such a date is raised to MinimumDateTime. Later dates pass
                    // through unchanged.
                    this._FromDateTimePicker.Value = (dateInterval.FromDate.Value.CompareTo(
                        DateTimePicker.MinimumDateTime) < 1) ?
                        DateTimePicker.MinimumDateTime : dateInterval.FromDate.Value;
                }
                else
                {
                    this._FromDateTimePicker.AllowNull = true;
                    this._FromDateTimePicker.Value = DateTime.Now;
                    this._FromDateTimePicker.Value = DateTime.MinValue;
                }
            }

            // The "to" end follows exactly the same three cases as the "from" end above.
            if (dateInterval == null)
            {
                this._ToDateTimePicker.AllowNull = true;
                this._ToDateTimePicker.Value = DateTime.Now;
                this._ToDateTimePicker.Value = DateTime.MinValue;
            }
            else
            {
                if ((dateInterval.ToDate.HasValue) &&
                    (dateInterval.ToDate.Value.CompareTo(DateTime.MinValue) == 0))
                {
                    this._ToDateTimePicker.Value = DateTimePicker.MinimumDateTime;
                }
                else if (dateInterval.ToDate.HasValue)
                {
                    this._ToDateTimePicker.Value = (dateInterval.ToDate.Value.CompareTo(
                        DateTimePicker.MinimumDateTime) < 1) ?
                        DateTimePicker.MinimumDateTime : dateInterval.ToDate.Value;
                }
                else
                {
                    this._ToDateTimePicker.AllowNull = true;
                    this._ToDateTimePicker.Value = DateTime.Now;
                    this._ToDateTimePicker.Value = DateTime.MinValue;
                }
            }
        }

        private void OnTodayClick(object sender, EventArgs e)
        {
            SetDateInterval(DateIntervalUtils.GetDateInterval(
                CoreEnums.Interval.Today));
        }

        private void OnTomorrowClick(object sender, EventArgs e)
        {
            SetDateInterval(DateIntervalUtils.GetDateInterval(
                CoreEnums.Interval.Tomorrow));
        }

        private void OnLastWeekClick(object sender, EventArgs e)
        {
            SetDateInterval(DateIntervalUtils.GetDateInterval(
                CoreEnums.Interval.LastWeek));
        }

        private void OnCurrentWeekClick(object sender, EventArgs e)
        {
            SetDateInterval(DateIntervalUtils.GetDateInterval(
                CoreEnums.Interval.CurrentWeek));
        }

        private void OnNextWeekClick(object sender, EventArgs e)
        {
            SetDateInterval(DateIntervalUtils.GetDateInterval(
                CoreEnums.Interval.NextWeek));
        }

        private void OnLastMonthClick(object sender, EventArgs e)
        {
            SetDateInterval(DateIntervalUtils.GetDateInterval(
                CoreEnums.Interval.LastMonth));
        }

        private void OnCurrentMonthClick(object sender, EventArgs e)
        {
            SetDateInterval(DateIntervalUtils.GetDateInterval(
                CoreEnums.Interval.CurrentMonth));
        }

        private void OnNextMonthClick(object sender, EventArgs e)
        {
            SetDateInterval(DateIntervalUtils.GetDateInterval(
                CoreEnums.Interval.NextMonth));
        }

        private void OnLastYearClick(object sender, EventArgs e)
        {
            var dateInterval =  
                DateIntervalUtils.GetDateInterval(CoreEnums.Interval.LastYear);
            SetDateInterval(dateInterval);
        }

        private void OnCurrentYearClick(object sender, EventArgs e)
        {
            SetDateInterval(DateIntervalUtils.GetDateInterval(
                CoreEnums.Interval.CurrentYear));
        }

        private void OnNextYearClick(object sender, EventArgs e)
        {
            SetDateInterval(DateIntervalUtils.GetDateInterval(
                CoreEnums.Interval.NextYear));
        }

        /// <summary>
        /// Does nothing when the current interval reports IsOpen. Otherwise it replaces the
        /// interval with the one FindPreviousInterval returns. An InvalidOperationException from
        /// these calls is shown in a message box; other exceptions propagate.
        /// </summary>
        private void OnPreviousClick(object sender, EventArgs e)
        {
            try
            {
                DateInterval dateInterval = GetDateInterval();
                if (!dateInterval.IsOpen())
                {
                    SetDateInterval(
                    DateIntervalUtils.FindPreviousInterval(dateInterval));
                }
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Mirrors OnPreviousClick, using FindNextInterval to step forward.
        /// </summary>
        private void OnNextClick(object sender, EventArgs e)
        {
            try
            {
                DateInterval dateInterval = GetDateInterval();
                if (!dateInterval.IsOpen())
                {
                    SetDateInterval(
                        DateIntervalUtils.FindNextInterval(dateInterval));
                }
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region IEntityForm Interface

        /// <summary>
        /// True when either picker reports a change by its own IsModified.
        /// </summary>
        public bool IsModified()
        {
            return this._FromDateTimePicker.IsModified() || 
                this._ToDateTimePicker.IsModified();
        }

        /// <summary>
        /// Both ends go through SetDateInterval as null, so both pickers get AllowNull switched on
        /// and end on DateTime.MinValue.
        /// </summary>
        public void Clear()
        {
            this.SetDateInterval(new DateInterval(null, null));
        }

        /// <summary>
        /// The result is accumulated with |=, so a true passed in always comes back true. An entity
        /// with a null Id is judged only by the pickers' own IsModified. Otherwise the current
        /// interval is compared with the entity's property, found by reflection on clazz.
        /// </summary>
        public bool IsDataModified(
            Type clazz, IGenericBaseEntity entity, bool isModified)
        {
            if (entity.Id == null)
            {
                isModified |= this.IsModified();
            }
            else
            {
                string propertyName;
                // For example, "_PeriodControl" has length 14; 14 - 7 - 1 = 6, and Substring(1, 6)
                // gives "Period". Any name without both the underscore prefix and the "Control"
                // suffix is used as it stands.
                if (Name.StartsWith("_") && Name.EndsWith("Control"))
                {
                    var subLenght = Name.Length - "Control".Length - 1;

                    propertyName = this.Name.Substring(1, subLenght);
                }
                else
                {
                    propertyName = this.Name;
                }

                DateInterval value2 = this.GetDateInterval();

                // If clazz has no public property with that name, GetProperty returns null and the
                // following GetValue call throws a NullReferenceException.
                var property = clazz.GetProperty(propertyName);
                var value = property.GetValue(entity, null);

                // A null entity value counts as unchanged while both pickers read as open ends; it
                // is compared only when at least one end is set.
                if (value == null)
                {
                    if (value2.FromDate.HasValue || value2.ToDate.HasValue)
                    {
                        isModified |= 
                            ObjectUtils.IsDifferent(value2, value);
                    }
                }
                else
                {
                    isModified |= ObjectUtils.IsDifferent(value2, value);
                }
            }
            return isModified;
        }

        /// <summary>
        /// Uses the same name rule as IsDataModified to find the entity property, then loads it
        /// through EntityUtils. A non-null value of another type fails the DateInterval cast with
        /// an InvalidCastException.
        /// </summary>
        public void SetValue(IGenericBaseEntity entity)
        {
            string propertyName;
            if (Name.StartsWith("_") && Name.EndsWith("Control"))
            {
                var subLenght = Name.Length - "Control".Length - 1;

                propertyName = this.Name.Substring(1, subLenght);
            }
            else
            {
                propertyName = this.Name;
            }

            DateInterval value = 
                (DateInterval) EntityUtils.GetInstance().
                GetEntityValueByReflection(entity, propertyName);

            // Null ends go through the FromValue and ToValue setters, which store
            // DateTime.MinValue without switching AllowNull on, unlike SetDateInterval.
            this.FromValue = value != null ? value.FromDate : null;
            this.ToValue = value != null ? value.ToDate : null;
        }

        /// <summary>
        /// Same loading as SetValue, but the value is passed in directly; it must be a DateInterval
        /// or null.
        /// </summary>
        public void LoadData(object value)
        {
            this.FromValue = value != null ?
                ((DateInterval) value).FromDate : null;
            this.ToValue = value != null ?
                ((DateInterval) value).ToDate : null;
        }

        /// <summary>
        /// The key is the control's full Name, such as "_PeriodControl", not the derived property
        /// name. The stored interval has had its milliseconds dropped by GetDateInterval.
        /// </summary>
        public void ExtractData(DictionaryMap<string, object> map)
        {
            map.Put(this.Name, this.GetDateInterval());
        }
        #endregion

        #region Log4Net
        /// <summary>
        /// One logger, keyed by this type, is shared by every instance.
        /// </summary>
        private static readonly ILog _Log = 
            LogManager.GetLogger(typeof(NcSuperDateIntervalSelector));
        #endregion
    }
}
