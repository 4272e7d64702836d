/*
 * Static helpers that decide whether two values differ, treating null consistently. Overloads
 * cover object, bool, nullable DateTime, string, DateInterval, nullable decimal, object arrays and
 * byte arrays. IsStringModified builds on them to accumulate a "modified" flag.
 */
using System;
using SyvaRex.Server.Data.Core.Components;

namespace SyvaRex.Server.Data.Core.Utils
{
    public class ObjectUtils
    {
        /// <summary>
        /// Two nulls are equal and null against non-null is not. Otherwise obj1's Equals decides.
        /// </summary>
        public static bool EqualOrBothNull(object obj1, object obj2)
        {
            if (obj1 == null)
            {
                return (obj2 == null);
            }
            return obj1.Equals(obj2);
        }

        public static bool IsDifferent(bool b1, bool b2)
        {
            return (b1 != b2);
        }

        public static bool IsDifferent(object object1, object object2)
        {
            // If either argument is a byte[], both are cast to byte[] for the byte-wise overload.
            // The other argument must therefore be a byte[] or null, or the cast throws.
            if ((object1 is byte[]) || (object2 is byte[]))
            {
                return IsDifferent((byte[])object1, (byte[])object2);
            }
            return (!EqualOrBothNull(object1, object2));
        }

        public static bool IsDifferent(DateTime? object1, DateTime? object2)
        {
            // When one is null, they differ unless both are null.
            if (object1 == null || object2 == null)
            {
                return ((object1 != null) || (object2 != null));
            }
            // DateTime.CompareTo compares ticks only, so two values with the same ticks but a
            // different Kind count as equal.
            return (((DateTime)object1).CompareTo((DateTime)object2) != 0);
        }

        public static bool IsDifferent(string str1, string str2)
        {
            return StringUtils.StringsDiffer(str1, str2);
        }

        public static bool IsDifferent(DateInterval dateInterval1, DateInterval dateInterval2)
        {
            return DateIntervalUtils.DateIntervalsDiffer(dateInterval1, dateInterval2);
        }

        /// <summary>
        /// Both null gives false. Null against a value gives true, and so does a value against null
        /// at the final return. Otherwise the comparison is numeric, so 1.0m and 1.00m are not
        /// different.
        /// </summary>
        public static bool IsDifferent(decimal? number1, decimal? number2)
        {
            if (number1 == null)
            {
                return (number2 != null);
            }
            if (number2 != null)
            {
                return (((decimal)number1).CompareTo(number2) != 0);
            }
            return true;
        }
        /// <summary>
        /// Both null gives false and one null gives true. Different lengths give true. Otherwise
        /// elements are compared pairwise with EqualOrBothNull, so {1, null} and {1, null} give
        /// false.
        /// </summary>
        public static bool IsDifferent(object[] array1, object[] array2)
        {
            if (array1 == null || array2 == null)
            {
                return (array1 != array2);
            }
            if (array1.Length != array2.Length)
            {
                return true;
            }
            for (int i = 0; i < array1.Length; i++)
            {
                if (!EqualOrBothNull(array1[i], array2[i]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same null and length rules as the object-array overload, then byte-by-byte comparison
        /// that stops at the first mismatch.
        /// </summary>
        public static bool IsDifferent(byte[] array1, byte[] array2)
        {
            if (array1 == null || array2 == null)
            {
                return (array1 != array2);
            }
            if (array1.Length != array2.Length)
            {
                return true;
            }
            for (int i = 0; i < array1.Length; i++)
            {
                if (array1[i] != array2[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// ORs a change into isModified, so a true passed in stays true. controlValue must be a
        /// string or null, because it is cast. An empty or null control against a null value leaves
        /// the flag unchanged. Otherwise the object overload of IsDifferent decides: "" against ""
        /// adds nothing, while "a" against null sets true.
        /// </summary>
        public static bool IsStringModified(bool isModified, object controlValue, object value)
        {
            if (string.IsNullOrEmpty((string)controlValue))
            {
                if (value == null)
                {
                    isModified = isModified;
                }
                else
                {
                    isModified |= IsDifferent(controlValue, value);
                }
            }
            else
            {
                isModified |= IsDifferent(controlValue, value);
            }
            return isModified;
        }
    }
}
