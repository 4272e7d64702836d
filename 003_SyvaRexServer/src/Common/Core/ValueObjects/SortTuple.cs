using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Common.Core.ValueObjects
{
    /// <summary>
    /// Class that holds data that tells the server which value to sort by
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class SortTuple: IEquatable<SortTuple>
    {
        #region FIELDS
        private string _PropertyName;
        private Enums.CoreEnums.SortType _Sort;
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Constructor with all values
        /// </summary>
        /// <param name="propertyName">The property to sort on</param>
        /// <param name="sort">The sort order</param>
        public SortTuple(string propertyName, Enums.CoreEnums.SortType sort)
        {
            _PropertyName = propertyName;
            _Sort = sort;
        }

        /// <summary>
        /// Constructor with string value
        /// </summary>
        /// <param name="propertyName">The property to sort on</param>
        /// <param name="sort">The sort order (string)</param>
        public SortTuple(string propertyName, string sort)
        {
            _PropertyName = propertyName;
            // Only the text "descending", in any letter case, gives Descending; null, empty,
            // "desc" or any other text falls back to Ascending. For example "DESCENDING" sorts
            // descending, "Desc" sorts ascending.
            _Sort = string.IsNullOrEmpty(sort) || !("descending".Equals(sort.ToLower())) ? 
                Enums.CoreEnums.SortType.Ascending : Enums.CoreEnums.SortType.Descending;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// The property to sort on
        /// </summary>
        [DataMember]
        public string PropertyName
        {
            get { return _PropertyName; }
            // The setter keeps the property writable so DataContract deserialization can fill it.
            set { _PropertyName = value; }
        }

        /// <summary>
        /// The sort order
        /// </summary>
        [DataMember]
        public Enums.CoreEnums.SortType Sort
        {
            get { return _Sort; }
            set { _Sort = value; }
        }
        #endregion

        #region IMPLEMENT: IEquatable<SortTuple>
        /// <summary>
        /// Tests if the object is equal again another instance
        /// </summary>
        /// <param name="other">The instance to test</param>
        /// <returns>True if object is the same</returns>
        public bool Equals(SortTuple other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Only the field name is compared, so two tuples on the same field with opposite
            // directions count as equal. The name match is case-sensitive, and two null names are
            // equal.
            return Equals(other._PropertyName, _PropertyName);
        }
        #endregion

        #region OPERATORS
        /// <summary>
        /// Tests equality of two objects
        /// </summary>
        /// <param name="left">The first object to test</param>
        /// <param name="right">The second object to test</param>
        /// <returns>True if they are equal</returns>
        public static bool operator ==(SortTuple left, SortTuple right)
        {
            // The static object.Equals handles null on either side before calling the override,
            // which avoids recursing into this operator.
            return Equals(left, right);
        }

        /// <summary>
        /// Tests inequality of two objects
        /// </summary>
        /// <param name="left">The first object to test</param>
        /// <param name="right">The second object to test</param>
        /// <returns>True if they are not equal</returns>
        public static bool operator !=(SortTuple left, SortTuple right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region OVERRIDES: Equals, GetHashCode
        /// <summary>
        /// Tests if the object is equal again another instance
        /// </summary>
        /// <param name="obj">The instance to test</param>
        /// <returns>True if object is the same</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match; any other type is unequal even if it carries the same name.
            if (obj.GetType() != typeof (SortTuple)) return false;
            return Equals((SortTuple) obj);
        }

        /// <summary>
        /// Gets the hash code for the instance
        /// </summary>
        /// <returns>The hash code</returns>
        public override int GetHashCode()
        {
            // Hashes only the name, to stay consistent with Equals; a null name hashes to 0.
            // PropertyName is settable, so changing it while the instance sits in a hash set or
            // dictionary key breaks lookups.
            return (_PropertyName != null ? _PropertyName.GetHashCode() : 0);
        }
        #endregion
    }
}
