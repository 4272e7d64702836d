/*
 * Turns named relative periods such as today, last week or next year into DateInterval bounds
 * taken from the system clock, and also builds HQL comparison fragments and parses date strings.
 * GetDateInterval fixes the current day, Monday-based week, month or year, ending 1 ms before the
 * next period. When the value is in PastIntervals or FutureIntervals, it then moves that period
 * one step back or forward through FindPreviousInterval or FindNextInterval. Those two methods
 * test for a calendar month or year, a test that cuts the passed interval's ToDate to whole
 * seconds, and otherwise shift by duration. GetDateIntervalBySettingMsToZero trims the .999 ends
 * these shifts leave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;
using log4net;
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Common.Core.Enums;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.Core.Components;
using SyvaRex.Server.Services.Core.Dao;
using CoreEnums = SyvaRex.Server.Common.Core.Enums.CoreEnums;

namespace SyvaRex.Server.Data.Core.Utils
{
    /// <summary>
    /// Utility class containing methods that facilitate processing of date intervals.
    /// </summary>
    public class DateIntervalUtils
    {
        #region Private fields
        /// <summary>
        /// The logger for this class.
        /// </summary>
        private static readonly ILog _Log = LogManager.GetLogger(typeof (DateIntervalUtils));
        #endregion Private fields

        /// <summary>
        /// Minimal DateTime value supported by all database servers.
        /// </summary>
        public static DateTime SqlServerMinDateValue = new DateTime(1753, 1, 1);
        /// <summary>
        /// Gets <see cref="IList"/> populated with intervals of time from past.
        /// </summary>
        public static IList<CoreEnums.Interval> PastIntervals = new List<CoreEnums.Interval> {CoreEnums.Interval.Yesterday, CoreEnums.Interval.LastWeek, CoreEnums.Interval.LastMonth, CoreEnums.Interval.LastYear};

        /// <summary>
        /// Gets <see cref="IList"/> populated with intervals of time from future.
        /// </summary>
        public static IList<CoreEnums.Interval> FutureIntervals = new List<CoreEnums.Interval> {CoreEnums.Interval.Tomorrow, CoreEnums.Interval.NextWeek, CoreEnums.Interval.NextMonth, CoreEnums.Interval.NextYear};

        /// <summary>
        /// Gets dictionary containing currently available intervals of time as keys and strings used for localizing them as values.
        /// </summary>
        /// <returns><see cref="DictionaryMap"/> of available time intervals</returns>
        public static DictionaryMap<DateInterval, string> GetCurrentIntervals()
        {
            // Each of the twelve Interval values is resolved against the current clock, so calls
            // made on different days return different keys; the value stored with each key is the
            // enum name, which GetDateIntervalItems also uses as the localization key.
            var retObj = new DictionaryMap<DateInterval, string>();
            retObj.Put(GetDateIntervalBySettingMsToZero(CoreEnums.Interval.Today), CoreEnums.Interval.Today.ToString());
            retObj.Put(GetDateIntervalBySettingMsToZero(CoreEnums.Interval.Yesterday), CoreEnums.Interval.Yesterday.ToString());
            retObj.Put(GetDateIntervalBySettingMsToZero(CoreEnums.Interval.Tomorrow), CoreEnums.Interval.Tomorrow.ToString());
            retObj.Put(GetDateIntervalBySettingMsToZero(CoreEnums.Interval.LastWeek), CoreEnums.Interval.LastWeek.ToString());
            retObj.Put(GetDateIntervalBySettingMsToZero(CoreEnums.Interval.NextWeek), CoreEnums.Interval.NextWeek.ToString());
            retObj.Put(GetDateIntervalBySettingMsToZero(CoreEnums.Interval.CurrentWeek), CoreEnums.Interval.CurrentWeek.ToString());
            retObj.Put(GetDateIntervalBySettingMsToZero(CoreEnums.Interval.CurrentMonth), CoreEnums.Interval.CurrentMonth.ToString());
            retObj.Put(GetDateIntervalBySettingMsToZero(CoreEnums.Interval.LastMonth), CoreEnums.Interval.LastMonth.ToString());
            retObj.Put(GetDateIntervalBySettingMsToZero(CoreEnums.Interval.NextMonth), CoreEnums.Interval.NextMonth.ToString());
            retObj.Put(GetDateIntervalBySettingMsToZero(CoreEnums.Interval.CurrentYear), CoreEnums.Interval.CurrentYear.ToString());
            retObj.Put(GetDateIntervalBySettingMsToZero(CoreEnums.Interval.NextYear), CoreEnums.Interval.NextYear.ToString());
            retObj.Put(GetDateIntervalBySettingMsToZero(CoreEnums.Interval.LastYear), CoreEnums.Interval.LastYear.ToString());
            return retObj;
        }

        /// <summary>
        /// Gets dictionary containing currently available intervals of time as keys and strings used for localizing them as values.
        /// </summary>
        /// <param name="intervals">reference for <see cref="IList"/> containing currently available intervals</param>
        /// <returns><see cref="DictionaryMap"/> of available time intervals</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public static DictionaryMap<DateInterval, string> GetDateIntervalItems(out IList intervals)
        {
            // The out list is derived from the dictionary's values, giving one DateIntervalItem
            // per stored entry, each pairing the enum name with its text from LocalizationManager.
            DictionaryMap<DateInterval, string> allIntervals = GetCurrentIntervals();
            intervals = new ArrayList();
            foreach (string key in allIntervals.Values)
            {
                DateInterval.DateIntervalItem dii = new DateInterval.DateIntervalItem(key, LocalizationManager.GetLocalizedText(key));
                intervals.Add(dii);
            }
            return allIntervals;
        }

        /// <summary>
        /// Calculates a new <line>DateInterval</line> based on current date interval
        /// </summary>
        /// <param name="dateInterval">current date interval</param>
        /// <returns>calculated next available date interval</returns>
        public static DateInterval FindNextInterval(DateInterval dateInterval)
        {
            // The new interval starts one second after ToDate with its milliseconds dropped: a
            // ToDate of 23:59:59.999 becomes 23:59:59.000, and adding 1000 ms gives 00:00:00.000
            // of the following day.
            DateTime now = (DateTime) dateInterval.ToDate;
            DateTime newFromDate = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, 0);
            long ticks;
            if (newFromDate.Millisecond != 999)
            {
                ticks = newFromDate.AddMilliseconds(1000).Ticks;
            } else
            {
                ticks = newFromDate.AddMilliseconds(1).Ticks;
            }
            long ticksTo;
            // Month and year intervals are extended with AddMonths and AddYears rather than by
            // their duration, so the new period follows the calendar: after a 31-day month the
            // next one still ends on its own last day, whether that month has 28, 30 or 31 days.
            // Both checks write a second-truncated ToDate back into dateInterval, so the caller's
            // interval is changed.
            if (IsMonthInterval(dateInterval))
            {
                DateTime tempDate = new DateTime(ticks);
                DateTime addedOneMonth = tempDate.AddMonths(1);
                // The tick value here is a whole second, so stepping back 1 ms gives 23:59:59.999
                // on the last day of the new month; GetDateIntervalBySettingMsToZero trims that to
                // .000 when it is the caller.
                addedOneMonth = addedOneMonth.Millisecond == 0 ? addedOneMonth.AddMilliseconds(-1) : addedOneMonth.AddMilliseconds(-1000);
                ticksTo = addedOneMonth.Ticks;
            }
            else if (IsYearInterval(dateInterval))
            {
                DateTime tempDate = new DateTime(ticks);
                DateTime addedOneYear = tempDate.AddYears(1);
                addedOneYear = addedOneYear.Millisecond == 0 ? addedOneYear.AddMilliseconds(-1) : addedOneYear.AddMilliseconds(-1000);
                ticksTo = addedOneYear.Ticks;
            } else
            {
                // Other intervals keep their length, measured after the month check has cut ToDate
                // to whole seconds: a day from 00:00:00.000 to 23:59:59.999 counts as 86399
                // seconds, so the next one runs from 00:00:00 to 23:59:59.000.
                ticksTo = ticks + (dateInterval.ToDate.Value.Ticks - dateInterval.FromDate.Value.Ticks);
            }
            return new DateInterval(new DateTime(ticks), new DateTime(ticksTo));
        }

        /// <summary>
        /// Treats the interval as one calendar month when FromDate plus one month, minus 1 ms and
        /// cut to whole seconds, equals ToDate cut to whole seconds; from 00:00:00.000 on the 1st
        /// that target is 23:59:59 on the month's last day. The truncated ToDate is stored back
        /// into the passed interval, so its milliseconds are lost even when the result is false.
        /// </summary>
        private static bool IsMonthInterval(DateInterval dateInterval)
        {
            DateTime fromDate = new DateTime((dateInterval.FromDate).Value.Ticks);
            DateTime fromDatePlusMonth = fromDate.AddMonths(1);
            fromDatePlusMonth = fromDatePlusMonth.AddMilliseconds(-1);
            fromDatePlusMonth = new DateTime(fromDatePlusMonth.Year, fromDatePlusMonth.Month, fromDatePlusMonth.Day, fromDatePlusMonth.Hour, fromDatePlusMonth.Minute, fromDatePlusMonth.Second, 0);
            DateTime ds = (DateTime)dateInterval.ToDate;
            dateInterval.ToDate = new DateTime(ds.Year, ds.Month, ds.Day, ds.Hour, ds.Minute, ds.Second, 0);
            return (fromDatePlusMonth).Equals(dateInterval.ToDate);
        }

        /// <summary>
        /// Same test as IsMonthInterval with one year in place of one month, including storing the
        /// second-truncated ToDate back into the passed interval. The callers in this class test
        /// for a month first, so a month interval never reaches this check from them.
        /// </summary>
        private static bool IsYearInterval(DateInterval dateInterval)
        {
            DateTime fromDate = new DateTime((dateInterval.FromDate).Value.Ticks);
            DateTime fromDatePlusYear = fromDate.AddYears(1);
            fromDatePlusYear = fromDatePlusYear.AddMilliseconds(-1);
            fromDatePlusYear = new DateTime(fromDatePlusYear.Year, fromDatePlusYear.Month, fromDatePlusYear.Day, fromDatePlusYear.Hour, fromDatePlusYear.Minute, fromDatePlusYear.Second, 0);
            DateTime ds = (DateTime)dateInterval.ToDate;
            dateInterval.ToDate = new DateTime(ds.Year, ds.Month, ds.Day, ds.Hour, ds.Minute, ds.Second, 0);
            return fromDatePlusYear.Equals(dateInterval.ToDate);
        }

        /// <summary>
        /// Calculates a new <line>DateInterval</line> based on current date interval
        /// </summary>
        /// <param name="dateInterval">current date interval</param>
        /// <returns>calculated previous available date interval</returns>
        public static DateInterval FindPreviousInterval(DateInterval dateInterval)
        {
            long ticks;
            long ticksTo;
            // The month and year checks run before the last branch reads ToDate, so the duration
            // there already uses the second-truncated end.
            if (IsMonthInterval(dateInterval))
            {
                // The previous period starts one calendar month before FromDate and ends just
                // before it: from 00:00:00.000 on the 1st, it runs from the 1st of the prior month
                // to 23:59:59.999 on that month's last day.
                DateTime fromDate = new DateTime((dateInterval.FromDate).Value.Ticks);
                DateTime fromDatePlusMonth = fromDate.AddMonths(-1);
                ticks = fromDatePlusMonth.Ticks;
                DateTime fromDateTo = new DateTime((dateInterval.FromDate).Value.Year, (dateInterval.FromDate).Value.Month, (dateInterval.FromDate).Value.Day, (dateInterval.FromDate).Value.Hour, (dateInterval.FromDate).Value.Minute, (dateInterval.FromDate).Value.Second, (dateInterval.FromDate).Value.Millisecond);
                // A whole-second start steps back 1 ms to .999; a start with any other millisecond
                // value steps back a full second and keeps its milliseconds.
                if (fromDateTo.Millisecond == 0) {
                    ticksTo = fromDateTo.AddMilliseconds(-1).Ticks;
                } else {
                    ticksTo = fromDateTo.AddMilliseconds(-1000).Ticks;
                }
            } else if (IsYearInterval(dateInterval))
            {
                DateTime fromDate = new DateTime((dateInterval.FromDate).Value.Ticks);
                DateTime fromDatePlusYear = fromDate.AddYears(-1);
                ticks = fromDatePlusYear.Ticks;
                DateTime fromDateTo = new DateTime((dateInterval.FromDate).Value.Year, (dateInterval.FromDate).Value.Month, (dateInterval.FromDate).Value.Day, (dateInterval.FromDate).Value.Hour, (dateInterval.FromDate).Value.Minute, (dateInterval.FromDate).Value.Second, (dateInterval.FromDate).Value.Millisecond);
                if (fromDateTo.Millisecond == 0) {
                    ticksTo = fromDateTo.AddMilliseconds(-1).Ticks;
                } else {
                    ticksTo = fromDateTo.AddMilliseconds(-1000).Ticks;
                }
            } else
            {
                // The end is placed just before FromDate, and the start is that end minus the
                // interval's duration, so the length is kept.
                DateTime fromDateTo = new DateTime((dateInterval.FromDate).Value.Year, (dateInterval.FromDate).Value.Month, (dateInterval.FromDate).Value.Day, (dateInterval.FromDate).Value.Hour, (dateInterval.FromDate).Value.Minute, (dateInterval.FromDate).Value.Second, (dateInterval.FromDate).Value.Millisecond);
                if (fromDateTo.Millisecond == 0) {
                    ticksTo = fromDateTo.AddMilliseconds(-1).Ticks;
                } else {
                    ticksTo = fromDateTo.AddMilliseconds(-1000).Ticks;
                }
                // For a day from 00:00:00.000 to 23:59:59.000 after truncation, the result runs
                // from 00:00:00.999 to 23:59:59.999 of the previous day, and
                // GetDateIntervalBySettingMsToZero strips both trailing .999 values.
                ticks = ticksTo - (dateInterval.ToDate.Value.Ticks - dateInterval.FromDate.Value.Ticks);
            }
            DateInterval di = new DateInterval(new DateTime(ticks), new DateTime(ticksTo));
            return di;
        }

        /// <summary>
        /// Compares two <line>DateInterval</line>s for equality.
        /// </summary>
        /// <param name="dateInterval1">first date interval</param>
        /// <param name="dateInterval2">second date interval</param>
        /// <returns>comparison result</returns>
        public static bool DateIntervalsDiffer(DateInterval dateInterval1, DateInterval dateInterval2)
        {
            // Two null intervals count as equal, and a null interval also matches one whose
            // FromDate and ToDate are both null; any other pairing with a null side differs.
            if (dateInterval1 == null)
            {
                if (dateInterval2 == null) {
                    return false;
                }
                if (dateInterval2.FromDate != null) {
                    return true;
                }
                return dateInterval2.ToDate != null;
            }
            if (dateInterval2 == null)
            {
                if (dateInterval1.FromDate != null) {
                    return true;
                }
                return dateInterval1.ToDate != null;
            }
            // With both intervals present, the result rests on DateInterval.Equals.
            return !dateInterval1.Equals(dateInterval2);
        }

        /// <summary>
        /// Gets <line>DateInterval</line> based on required <line>Interval</line>
        /// </summary>
        /// <param name="interval">desired <line>Interval</line></param>
        /// <returns>resultant <line>DateInterval</line></returns>
        public static DateInterval GetDateIntervalBySettingMsToZero(CoreEnums.Interval interval)
        {
            // Only a millisecond value of exactly 999 is cleared, by subtracting 999 ms: for
            // Yesterday, a FromDate of 00:00:00.999 becomes 00:00:00.000 and a ToDate of
            // 23:59:59.999 becomes 23:59:59.000. Other millisecond values are copied unchanged,
            // and a null bound stays null.
            DateInterval tmp = GetDateInterval(interval);
            DateInterval ret = new DateInterval();
            if (tmp.FromDate != null)
            {
                DateTime from = tmp.FromDate.Value;
                ret.FromDate = from.Millisecond == 999 ? from.AddMilliseconds(-999) : tmp.FromDate;
            }
            if (tmp.ToDate != null)
            {
                DateTime to = tmp.ToDate.Value;
                ret.ToDate = to.Millisecond == 999 ? to.AddMilliseconds(-999) : tmp.ToDate;
            }
            return ret;
        }

        /// <summary>
        /// Gets <line>DateInterval</line> based on required <line>Interval</line>
        /// </summary>
        /// <param name="interval">desired <line>Interval</line></param>
        /// <returns>resultant <line>DateInterval</line></returns>
        public static DateInterval GetDateInterval(CoreEnums.Interval interval)
        {
            // dayStart begins at midnight today, and dayEnd starts as the current time; for an
            // Interval value the switch does not handle, the result runs from midnight to 1 ms
            // before now.
            DateTime dateNow = DateTime.Now;
            DateTime dayStart = new DateTime(dateNow.Year, dateNow.Month, dateNow.Day, 0, 0, 0, 0);
            DateTime dayEnd = DateTime.Now;
            switch (interval)
            {
                case CoreEnums.Interval.Yesterday:
                case CoreEnums.Interval.Today:
                case CoreEnums.Interval.Tomorrow:
                    dayEnd = new DateTime(dayStart.Ticks);
                    dayEnd = dayEnd.AddDays(1);
                    break;
                case CoreEnums.Interval.LastWeek:
                case CoreEnums.Interval.CurrentWeek:
                case CoreEnums.Interval.NextWeek:
                    // Weeks start at midnight on the Monday returned by GetMonday and span seven
                    // days.
                    dayStart = GetMonday();
                    dayEnd = new DateTime(dayStart.Ticks);
                    dayEnd = dayEnd.AddDays(7);
                    break;
                case CoreEnums.Interval.LastMonth:
                case CoreEnums.Interval.CurrentMonth:
                case CoreEnums.Interval.NextMonth:
                    // Month and year starts take the year and month from dayEnd, which still holds
                    // the current time at this point.
                    dayStart = new DateTime(dayEnd.Year, dayEnd.Month, 1);
                    dayEnd = new DateTime(dayStart.Ticks);
                    dayEnd = dayEnd.AddMonths(1);
                    break;
                case CoreEnums.Interval.LastYear:
                case CoreEnums.Interval.CurrentYear:
                case CoreEnums.Interval.NextYear:
                    dayStart = new DateTime(dayEnd.Year, 1, 1);
                    dayEnd = new DateTime(dayStart.Ticks);
                    dayEnd = dayEnd.AddYears(1);
                    break;
            }
            // Each end is made inclusive by stepping back 1 ms, so today ends at 23:59:59.999, as
            // do the current week, month and year on their last day.
            dayEnd = dayEnd.AddMilliseconds(-1);
            DateInterval retObj = new DateInterval(dayStart, dayEnd);
            // Values listed in PastIntervals or FutureIntervals are derived from the current
            // period of the same size: Yesterday from today, LastWeek from the current week,
            // NextYear from the current year. Values in neither list, such as Today or
            // CurrentMonth, return the current period as built.
            if (PastIntervals.Contains(interval))
            {
                retObj = FindPreviousInterval(retObj);
            } else if (FutureIntervals.Contains(interval))
            {
                retObj = FindNextInterval(retObj);
            }
            return retObj;
        }

        private static DateTime GetMonday()
        {
            // Shift is the number of days back from today to the most recent Monday, with Sunday
            // as the last day of the week: on a Wednesday it is -2, on a Sunday -6. The result
            // comes from DateTime.Today, so its time is midnight.
            double shift = 0;
            switch (DateTime.Today.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    shift = 0;
                    break;
                case DayOfWeek.Tuesday:
                    shift = -1;
                    break;
                case DayOfWeek.Wednesday:
                    shift = -2;
                    break;
                case DayOfWeek.Thursday:
                    shift = -3;
                    break;
                case DayOfWeek.Friday:
                    shift = -4;
                    break;
                case DayOfWeek.Saturday:
                    shift = -5;
                    break;
                case DayOfWeek.Sunday:
                    shift = -6;
                    break;
            }
            DateTime monday = DateTime.Today.AddDays(shift);
            return monday;
        }

        /// <summary>
        /// Constructs a <see cref="string"/> from passed in property name and value to be used as search parameter in SQL query.
        /// </summary>
        /// <param name="propertyName">property name of the returned named parameter</param>
        /// <param name="value">a list</param>
        /// <returns><see cref="IList"/> list of constructed named parameters</returns>
        public static IList<string> GetDateTimeParts(string propertyName, IList value)
        {
            IList<string> retObj = new List<string>();
            DateTime dtRessetTime = new DateTime(1753, 1, 1);
            // Only the first element of value is inspected, and only when it is a DateInterval;
            // otherwise the list comes back empty. A bound equal to dtRessetTime adds no clause.
            if (value.Count > 0 && value[0] is DateInterval)
            {
                DateInterval di = (DateInterval)value[0];
                if (di.FromDate == null && di.ToDate == null)
                {
                    return retObj;
                }
                if (di.FromDate == null && di.ToDate != null && di.ToDate != dtRessetTime)
                {
                    // The named parameter is prmTo followed by the property name: for a property
                    // Created the fragment is the entity alias, then .Created <= :prmToCreated,
                    // wrapped in parentheses.
                    string toPropertyStr = "(" + DtoHqlStatement.EntityAlias + "." + propertyName + " <= :prmTo" + propertyName + ")";
                    retObj.Add(toPropertyStr);
                }
                else if (di.FromDate != null && di.ToDate == null && di.FromDate != dtRessetTime)
                {
                    string fromPropertyStr = "(" + DtoHqlStatement.EntityAlias + "." + propertyName + " >= :prmFrom" + propertyName + ")";
                    retObj.Add(fromPropertyStr);
                }
                else
                {
                    // With both bounds present, the upper-bound fragment is added before the
                    // lower-bound one, so a caller reading the list by position gets the upper
                    // bound first.
                    if (di.ToDate != dtRessetTime)
                    {
                        string toPropertyStr = "(" + DtoHqlStatement.EntityAlias + "." + propertyName + " <= :prmTo" + propertyName + ")";
                        retObj.Add(toPropertyStr);
                    }
                    if (di.FromDate != dtRessetTime)
                    {
                        string fromPropertyStr = "(" + DtoHqlStatement.EntityAlias + "." + propertyName + " >= :prmFrom" + propertyName + ")";
                        retObj.Add(fromPropertyStr);
                    }
                }
            }
            return retObj;
        }

        /// <summary>
        /// Constructs a <see cref="string"/> from passed in property name and value to be used as search parameter in SQL query.
        /// </summary>
        /// <param name="propertyName">property name of the returned named parameter</param>
        /// <param name="value">a list</param>
        /// <returns><see cref="IList"/> list of constructed named parameters</returns>
        public static IList<string> GetNullableDateTimeParts(string propertyName, IList value)
        {
            IList<string> retObj = new List<string>();
            if (value.Count > 0 && value[0] is DateInterval)
            {
                DateInterval di = (DateInterval)value[0];
                // Unlike GetDateTimeParts, each bound is compared with SqlServerMinDateValue and
                // the lower bound is added first. A null bound is not equal to that value, so it
                // still yields its fragment.
                if (di.FromDate != SqlServerMinDateValue)
                {
                    string fromPropertyStr = "(" + DtoHqlStatement.EntityAlias + "." + propertyName + " >= :prmFrom" + propertyName + ")";
                    retObj.Add(fromPropertyStr);
                }
                if (di.ToDate != SqlServerMinDateValue)
                {
                    string toPropertyStr = "(" + DtoHqlStatement.EntityAlias + "." + propertyName + " <= :prmTo" + propertyName + ")";
                    retObj.Add(toPropertyStr);
                }
            }
            return retObj;
        }

        /// <summary>
        /// Parse the input string in a pre-defined slovenian date format
        /// </summary>
        /// <param name="dateTimeText">input string</param>
        /// <returns><see cref="DateTime"/> object corresponding to the input string</returns>
        public static DateTime GetDateTimeForSloveniaInLongFormat(string dateTimeText)
        {
            IFormatProvider culture = new CultureInfo("sl-SI", true);
            DateTime dt;
            // The result of TryParseExact is not checked, so text that does not match dd.MM.yyyy
            // HH:mm:ss in the sl-SI culture returns default(DateTime), which is DateTime.MinValue,
            // instead of throwing.
            DateTime.TryParseExact(dateTimeText, "dd.MM.yyyy HH:mm:ss", culture, DateTimeStyles.None, out dt);
            return dt;
        }

        /// <summary>
        /// Parse the input string in a pre-defined current date format
        /// </summary>
        /// <param name="dateTimeText">input string</param>
        /// <returns><see cref="DateTime"/> object corresponding to the input string</returns>
        public static DateTime GetDateTimeForCurrentCulture(string dateTimeText)
        {
            IFormatProvider culture = Thread.CurrentThread.CurrentCulture;
            // Parsing follows the current thread's culture, so the same text can give different
            // dates on threads with different cultures; unlike the Slovenian variant, unparseable
            // text makes DateTime.Parse throw a FormatException.
            DateTime dt = DateTime.Parse(dateTimeText, culture);
            return dt;
        }
    }
}
