using System;
using SyvaRex.Server.Common.Core.Reflection;

namespace SyvaRex.Server.Data.Core.Utils
{
    /// <summary>
    /// Provides useful methods for working with date and time values.
    /// </summary>
    public class DateTimeUtils
    {
        /// <summary>
        /// Parses typeFullName and dateTime to Nullable DateTime.
        /// </summary>
        /// <param name="typeFullName"> The type full name to be parsed.</param>
        /// <param name="dateTime"> The string representation of the date and time to be parsed.</param>
        /// <returns>Nullable DateTime if typeFullName is of type System.Nullable.DateTime or System.DateTime, otherwise returns null.</returns>
        public static DateTime? GetDateTime(string typeFullName, string dateTime)
        {
            Type type = ReflectionManager.GetInstance().ClassForName(typeFullName);

            // Both DateTime and Nullable<DateTime> are parsed. Any other type returns null without
            // reading dateTime.
            if ((type.Equals(typeof(DateTime?)) || type.Equals(typeof(DateTime))))
            {
                // Parsing uses the current thread culture and throws FormatException on unreadable
                // text.
                DateTime temp = DateTime.Parse(dateTime);
                return temp;
            }
            return null;
        }

        /// <summary>
        /// Parses number of minutes to a "H:mm" time, prefixed with the number of days when it spans more than one day
        /// </summary>
        /// <param name="value">number of minutes to be parsed</param>
        /// <returns>time string in the "H:mm" format</returns>
        public static string GetTimeFromMinutes(decimal value)
        {
            string minusOrNothing = string.Empty;
            if (value < 0)
            {
                value = Math.Abs(value);
                minusOrNothing = "-";
            }
            // For example, 3000 minutes gives 2 days, 2 hours and 0 minutes, so "2d 2:00".
            // Fractional minutes are truncated.
            int days = (int) (value/1440);
            if (days == 0)
            {
                // Under a day, forcing 1 makes AddDays(0), so 90 gives "1:30" and -90 gives
                // "-1:30".
                days = 1;
            }
            int hours = (int) ((value%1440)/60);
            int min = (int) (value%60);
            var dateTime = new DateTime(2000, 1, 1, hours, min, 0).AddDays(days - 1);
            // Exactly 1440 minutes already gets the day prefix and prints "1d 0:00".
            if (value > 1439)
            {
                minusOrNothing += days + "d " + dateTime.ToString("H':'mm");
            }
            else
            {
                minusOrNothing += dateTime.ToString("H':'mm");
            }
            return minusOrNothing;
        }

        /// <summary>
        /// Gets <see cref="string"/> in proper format for given <see cref="TimeSpan"/> instance
        /// </summary>
        /// <param name="difference">given <see cref="TimeSpan"/> instance</param>
        /// <returns><see cref="string"/> instance in format "hh':'mm':'ss"</returns>
        public static string GetTimerCaptionFromTimeSpan(TimeSpan difference)
        {
            string retObj = string.Empty;
            // Whole days are never shown. Hours appear only when non-zero, so 1:02:03 prints
            // "1:02:03" and 0:05:07 prints "05:07".
            if (difference.Hours > 0)
            {
                retObj += difference.Hours + ":";
            }
            retObj = retObj + difference.Minutes.ToString("00") + ":" + difference.Seconds.ToString("00");
            return retObj;
        }

        /// <summary>
        /// Minimal DateTime value supported by all database servers.
        /// </summary>
        public static DateTime SqlServerMinDateValue = new DateTime(1753, 1, 1);
    }
}
