/*
 * Turns text into a boxed value of the requested .NET type, using a fixed chain of exact type
 * comparisons. For non-nullable numbers and bool, an empty or null string becomes zero or false.
 * For the listed Nullable types it becomes null, and for Guid it becomes Guid.Empty. Any type not
 * in the chain, such as string, DateTime, enums or Nullable<Byte>, gets the text back unchanged.
 * Non-empty text that does not parse makes the parse or converter call throw; the exception is not
 * caught here.
 */
using System;
using System.ComponentModel;
using SyvaRex.Server.Common.Core.Localization;
using log4net;

namespace SyvaRex.Server.Common.Core.Utils
{
    /// <summary>
    /// This class will evaluate a .NET Type and return a value converted in that Type with 
    /// a default value.
    /// <code>ex.: type = typeof(int)    value = "1"  will return Int32 = 1</code>
    /// <code>ex.: type = typeof(int)    value = ""   will return Int32 = 0</code>
    /// <code>ex.: type = typeof(bool)   value = ""   will return Boolean = False</code>
    /// <code>ex.: type = typeof(bool?)  value = ""   will return <B>null</B></code>
    /// </summary>
    public class ValueByTypeConverter
    {
        private static readonly ILog _Log = LogManager.GetLogger(typeof(ValueByTypeConverter));

        public static object GetValue(Type type, string text)
        {
            // This starting value is the result for every type that none of the branches below
            // matches.
            object resultValue = text;

            #region Simple .NET types
            // Types are compared exactly, so an enum whose underlying type is Int32 does not match
            // here and falls through to the unchanged-text result.
            if (type.Equals(typeof(System.Int32)))
            {
                // For example, "1" gives 1 and "" gives 0. Text such as "abc" throws
                // FormatException, and "99999999999" throws OverflowException.
                resultValue = String.IsNullOrEmpty(text) ? 0 : Int32.Parse(text);
            }
            else if (type.Equals(typeof(System.Boolean)))
            {
                // Boolean.Parse accepts True or False in any letter case, with surrounding
                // whitespace; "1" or "yes" throws FormatException.
                resultValue = String.IsNullOrEmpty(text) ? false : Boolean.Parse(text);
            }
            else if(type.Equals(typeof(System.Nullable<Boolean>)))
            {
                if (!String.IsNullOrEmpty(text))
                {
                    // NullableConverter delegates to the converter of the underlying type, so
                    // "true" yields a boxed true. The empty case below yields null rather than
                    // false, which is what sets this branch apart from the Boolean one.
                    NullableConverter convertor = new System.ComponentModel.NullableConverter(type);
                    resultValue = convertor.ConvertFromString(text);
                }
                else
                {
                    resultValue = null;
                }
            }
            else if (type.Equals(typeof(System.Int64)))
            {
                resultValue = String.IsNullOrEmpty(text) ? (long)0 : long.Parse(text);
            }
            else if (type.Equals(typeof(System.Int16)))
            {
                resultValue = String.IsNullOrEmpty(text) ? (short)0 : short.Parse(text);
            }
            else if (type.Equals(typeof(System.Double)))
            {
                // double.Parse, like the other Parse calls here, reads text in the current
                // culture, so the accepted decimal separator depends on the culture the process
                // runs under.
                resultValue = String.IsNullOrEmpty(text) ? (double)0 : double.Parse(text);
            }
            else if (type.Equals(typeof(decimal)))
            {
                resultValue = String.IsNullOrEmpty(text) ? (decimal)0 : Decimal.Parse(text);
            }
            else if (type.Equals(typeof(float)))
            {
                resultValue = String.IsNullOrEmpty(text) ? (float)0 : Single.Parse(text);
            }
            else if (type.Equals(typeof(System.Byte)))
            {
                resultValue = String.IsNullOrEmpty(text) ? (byte)0 : Byte.Parse(text);
            }
            #endregion

            #region Simple Nullable .NET types
            else if (type.Equals(typeof(System.Nullable<System.Int32>)))
            {
                // For example, "42" yields a boxed Int32 42 and "" yields null. A boxed nullable
                // with a value is a plain boxed Int32, so callers see an int, not an int?.
                if (!String.IsNullOrEmpty(text))
                {
                    NullableConverter convertor = new System.ComponentModel.NullableConverter(type);
                    resultValue = convertor.ConvertFromString(text);
                }
                else
                {
                    resultValue = null;
                }
            }
            else if (type.Equals(typeof(System.Nullable<System.Int64>)))
            {
                if (!String.IsNullOrEmpty(text))
                {
                    NullableConverter convertor = new System.ComponentModel.NullableConverter(type);
                    resultValue = convertor.ConvertFromString(text);
                }
                else
                {
                    resultValue = null;
                }
            }
            else if (type.Equals(typeof(System.Nullable<System.Int16>)))
            {
                if (!String.IsNullOrEmpty(text))
                {
                    NullableConverter convertor = new System.ComponentModel.NullableConverter(type);
                    resultValue = convertor.ConvertFromString(text);
                }
                else
                {
                    resultValue = null;
                }
            }
            else if (type.Equals(typeof(System.Nullable<System.Double>)))
            {
                if (!String.IsNullOrEmpty(text))
                {
                    NullableConverter convertor = new System.ComponentModel.NullableConverter(type);
                    resultValue = convertor.ConvertFromString(text);
                }
                else
                {
                    resultValue = null;
                }
            }
            else if (type.Equals(typeof(System.Nullable<System.Decimal>)))
            {
                if (!String.IsNullOrEmpty(text))
                {
                    NullableConverter convertor = new System.ComponentModel.NullableConverter(type);
                    resultValue = convertor.ConvertFromString(text);
                }
                else
                {
                    resultValue = null;
                }
            }
            else if (type.Equals(typeof(System.Nullable<System.Single>)))
            {
                if (!String.IsNullOrEmpty(text))
                {
                    NullableConverter convertor = new System.ComponentModel.NullableConverter(type);
                    resultValue = convertor.ConvertFromString(text);
                }
                else
                {
                    resultValue = null;
                }
            }
            #endregion

            #region Special .NET/NHibernate types            
            else if (type.Equals(typeof(System.Guid)))
            {
                // Guid uses GuidConverter for non-empty text; an empty string yields Guid.Empty
                // instead of null, because Guid is not nullable.
                if (!String.IsNullOrEmpty(text))
                {
                    System.ComponentModel.GuidConverter convertor = new System.ComponentModel.GuidConverter();
                    resultValue = convertor.ConvertFromString(text);
                }
                else
                {
                    resultValue = Guid.Empty;
                }
            }
            #endregion
            
            return resultValue;
        }
    }
}
