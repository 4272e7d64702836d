/*
 * Extension methods that raise any date earlier than 1753-01-01, the smallest SQL Server datetime
 * value, to that date. For example, DateTime.MinValue becomes 1753-01-01, while later dates pass
 * through unchanged.
 */
using System;

namespace SyvaRex.Server.Data.Extensions
{
    public static class DateTimeExtension
    {
        public static DateTime SqlServerMinDateValue = new DateTime(1753, 1, 1);

        public static DateTime GetDateTime(this DateTime dateTime)
        {
            if (dateTime.CompareTo(SqlServerMinDateValue) < 0)
            {
                return SqlServerMinDateValue;
            }
            return dateTime;
        }

        public static DateTime? GetNullableDateTime(this DateTime dateTime)
        {
            if (dateTime.CompareTo(SqlServerMinDateValue) < 0)
            {
                return SqlServerMinDateValue;
            }
            return dateTime;
        }

        /// <summary>
        /// A null input stays null here.
        /// </summary>
        public static DateTime? GetNullableDateTime(this DateTime? dateTime)
        {
            if (!dateTime.HasValue)
            {
                return null;
            }

            return dateTime.Value.CompareTo(SqlServerMinDateValue) < 0 ? SqlServerMinDateValue : dateTime;
        }

        /// <summary>
        /// Here a null input becomes 1753-01-01, so the result is never null.
        /// </summary>
        public static DateTime GetDateTime(this DateTime? dateTime)
        {
            if (!dateTime.HasValue)
            {
                return SqlServerMinDateValue;
            }

            return dateTime.Value.CompareTo(SqlServerMinDateValue) < 0 ? SqlServerMinDateValue : dateTime.Value;
        }
    }
}
