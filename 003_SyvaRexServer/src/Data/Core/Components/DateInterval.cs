/*
 * Holds an optional from date and to date, each stored twice: as a nullable DateTime and as a
 * string in the SQLite date format from GlobalConstants. Setting either form updates the other.
 * Reading a DateTime property re-parses its string when the string is non-empty, so the string
 * form decides what is read. All four properties are DataMembers, so a serialized interval carries
 * both forms. The constructor rejects a from date later than the to date, and equality and hashing
 * go through the DateTime getters.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Core.Config;
using SyvaRex.Server.Data.Extensions;

namespace SyvaRex.Server.Data.Core.Components
{
    /// <summary>
    /// Date Interval used to have the connection between client and server for items with a date interval
    /// </summary>
    [Serializable]
    [DataContract]
    public class DateInterval
    {
        private DateTime? _FromDate;
        private DateTime? _ToDate;
        private string _FromDateAsString;
        private string _ToDateAsString;

        public DateInterval()
        {
        }

        /// <summary>
        /// A null argument leaves that bound unset; non-null arguments go through the property
        /// setters, so the string forms are filled as well.
        /// </summary>
        public DateInterval(DateTime? fromDate, DateTime? toDate)
        {
            if (fromDate.HasValue)
            {
                FromDate = fromDate.GetDateTime();
            }

            if (toDate.HasValue)
            {
                ToDate = toDate.GetDateTime();
            }

            // The order check runs only when both bounds are set, so an open interval is never
            // rejected; a from date one day after the to date throws.
            if (_FromDate.HasValue && _ToDate.HasValue)
            {
                if (_FromDate.Value.CompareTo(_ToDate.Value) > 0)
                {
                    throw new InvalidOperationException("From date value must not be higher than To date value.");
                }
            }
        }

        [DataMember]
        public DateTime? FromDate
        {
            get
            {
                // Each read first refreshes the field from the string whenever the string is
                // non-empty; Convert.ToDateTime parses with the current culture.
                _FromDate = string.IsNullOrEmpty(_FromDateAsString) ? _FromDate.GetDateTime() : Convert.ToDateTime(_FromDateAsString);
                return _FromDate.GetDateTime();
            }
            set
            {
                // A null value clears the string form as well, so the bound stays cleared on read.
                _FromDateAsString = value.HasValue ? value.Value.ToString(GlobalConstants.DATABASE_SQLITE_DATE_FORMAT) : null;
                _FromDate = value;
            }
        }

        [DataMember]
        public DateTime? ToDate
        {
            get
            {
                _ToDate = string.IsNullOrEmpty(_ToDateAsString) ? _ToDate.GetDateTime() : Convert.ToDateTime(_ToDateAsString);
                return _ToDate.GetDateTime();
            }
            set
            {
                // Same order as FromDate: the string form is written in the database format, then
                // the raw value is stored.
                _ToDateAsString = value.HasValue ? value.Value.ToString(GlobalConstants.DATABASE_SQLITE_DATE_FORMAT) : null;
                _ToDate = value;
            }
        }

        [DataMember]
        public string FromDateAsString
        {
            get { return _FromDateAsString; }
            set
            {
                // A null or empty string keeps the current DateTime value instead of clearing it,
                // so assigning an empty string leaves the old bound readable through FromDate
                // while FromDateAsString reads empty.
                _FromDate = string.IsNullOrEmpty(value) ? _FromDate.GetDateTime() : Convert.ToDateTime(value);
                _FromDateAsString = value;
            }
        }

        [DataMember]
        public string ToDateAsString
        {
            get { return _ToDateAsString; }
            set
            {
                // Same rule as FromDateAsString: an empty string does not clear the DateTime
                // field.
                _ToDate = string.IsNullOrEmpty(value) ? _ToDate.GetDateTime() : Convert.ToDateTime(value);
                _ToDateAsString = value;
            }
        }

        /// <summary>
        /// Convenience method for determining if this is an open search. An open search
        /// is one or both of the values are null.
        /// </summary>
        /// <returns></returns>
        public bool IsOpen()
        {
            return !_FromDate.HasValue || !_ToDate.HasValue;
        }

        public override bool Equals(object o)
        {
            if (this == o) return true;
            if (o == null || GetType() != o.GetType()) return false;

            var interval = (DateInterval)o;

            // Compares through the getters, so both sides are re-read from their string forms; two
            // null bounds count as equal.
            if (FromDate == null ? interval.FromDate != null : !FromDate.Equals(interval.FromDate)) return false;
            if (ToDate == null ? interval.ToDate != null : !ToDate.Equals(interval.ToDate)) return false;
            return true;
        }

        public override int GetHashCode()
        {
            var result = FromDate.HasValue ? FromDate.GetHashCode() : 0;
            // Combines the two hashes with multiplier 29, and a missing bound adds 0: if the from
            // hash is 5 and the to hash is 7, the result is 29 * 5 + 7 = 152.
            result = (29 * result) + (ToDate.HasValue ? ToDate.GetHashCode() : 0);
            return result;
        }

        public override string ToString()
        {
            return "fromDate=" + FromDate + "; toDate=" + ToDate;
        }

        /// <summary>
        /// Orders by from date, and by to date when the from dates are equal; an argument of
        /// another runtime type throws ArgumentException. The bound compared on this instance must
        /// be set, since .Value on a null bound throws InvalidOperationException. A null bound on
        /// the other interval boxes to null, and DateTime.CompareTo returns 1 for that.
        /// </summary>
        public int CompareTo(object o)
        {
            if (!(GetType().Equals(o.GetType())))
            {
                throw new ArgumentException("Argument must be of type DateInterval");
            }

            var interval = (DateInterval)o;
            
            if (FromDate == interval.FromDate)
            {
                return ToDate.Value.CompareTo(interval.ToDate);
            }

            return FromDate.Value.CompareTo(interval.FromDate);
        }

        /// <summary>
        /// A key/value pair whose equality and hash use only the key, so two items with the same
        /// key and different values are equal; GetHashCode throws on a null key.
        /// </summary>
        [Serializable]
        public class DateIntervalItem : IEquatable<DateIntervalItem>
        {
            private string _key;
            private string _value;

            public DateIntervalItem(string key, string value)
            {
                _key = key;
                _value = value;
            }

            public string Key
            {
                get { return _key; }
                set { _key = value; }
            }

            public string Value
            {
                get { return _value; }
                set { _value = value; }
            }

            public bool Equals(DateIntervalItem dateIntervalItem)
            {
                if (ReferenceEquals(null, dateIntervalItem)) return false;
                // This resolves to the static object.Equals, so two null keys compare equal
                // without throwing.
                return Equals(_key, dateIntervalItem._key);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(this, obj)) return true;
                // The as-cast turns any object of another type into null, which the typed Equals
                // rejects.
                return Equals(obj as DateIntervalItem);
            }

            public override int GetHashCode()
            {
                return _key.GetHashCode();
            }
        }
    }
}
