/*
 * Represents a currency by its code, with a display name and optional introduction and expiration
 * dates, and keeps a static registry of predefined currencies. When the type is first used, the
 * static constructor scans the public Currency-typed fields by reflection. It adds each one except
 * DUMMY to a list and to a map keyed by code. GetCurrencyByCode reads that map and adds a new
 * code-only instance for any code it does not find, while GetCurrenciesList exposes the predefined
 * entries. Equality, hashing and ordering all go by Code alone, so separate instances with the
 * same code count as the same currency.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SyvaRex.Server.Common.Core.Collections;

namespace SyvaRex.Server.Business.MoneyArchetype
{
    /// <summary>
    /// Serialization goes through the DataMember properties below; two currencies are equal when
    /// their codes match, whatever their names or dates.
    /// </summary>
    [Serializable, System.Runtime.Serialization.DataContractAttribute()]
    public class Currency: IComparable<Currency>, IEquatable<Currency>
    {
        private string _Code;
        private string _Name;
        private DateTime? _IntroductionDate;
        private DateTime? _ExpirationDate;

        /// <summary>
        /// DUMMY is left out of the registry because the scan skips any field equal to it, so
        /// GetCurrencyByCode("CUR") creates a fresh instance that still compares equal to DUMMY.
        /// </summary>
        public static readonly Currency DUMMY = new Currency("CUR", "Currency", null, null);
        public static readonly Currency USD = new Currency("USD", "United States Dollar", null, null);
        public static readonly Currency GBP = new Currency("GBP", "British pound", null, null);
        public static readonly Currency EUR = new Currency("EUR", "Euro", null, null);
        public static readonly Currency JPY = new Currency("JPY", "Japanese yen", null, null);
        public static readonly Currency BGN = new Currency("BGN", "Bulgarian lev", null, null);
        public static readonly Currency CYP = new Currency("CYP", "Cypriot pound", null, null);
        public static readonly Currency CZK = new Currency("CZK", "Czech koruna", null, null);
        public static readonly Currency DKK = new Currency("DKK", "Danish krone", null, null);
        public static readonly Currency EEK = new Currency("EEK", "Estonian kroon", null, null);
        public static readonly Currency HRK = new Currency("HRK", "Croatian kuna", null, null);
        public static readonly Currency ISK = new Currency("ISK", "Icelandic króna", null, null);
        public static readonly Currency LVL = new Currency("LVL", "Latvian lats", null, null);
        public static readonly Currency LTL = new Currency("LTL", "Lithuanian litas", null, null);
        public static readonly Currency HUF = new Currency("HUF", "Hungarian forint", null, null);
        public static readonly Currency MTL = new Currency("MTL", "Maltese lira", null, null);
        public static readonly Currency NOK = new Currency("NOK", "Norwegian krone", null, null);
        public static readonly Currency PLN = new Currency("PLN", "Polish złoty", null, null);
        public static readonly Currency RON = new Currency("RON", "Romanian leu", null, null);
        public static readonly Currency RUB = new Currency("RUB", "Russian ruble", null, null);
        public static readonly Currency SKK = new Currency("SKK", "Slovak koruna", null, null);
        public static readonly Currency SEK = new Currency("SEK", "Swedish krona", null, null);
        public static readonly Currency CHF = new Currency("CHF", "Swiss franc", null, null);
        public static readonly Currency TRY = new Currency("TRY", "Turkish new lira", null, null);
        public static readonly Currency AUD = new Currency("AUD", "Australian dollar", null, null);
        public static readonly Currency PHP = new Currency("PHP", "Philippine peso", null, null);
        public static readonly Currency HKD = new Currency("HKD", "Hong Kong dollar", null, null);
        public static readonly Currency IDR = new Currency("IDR", "Indonesian rupiah", null, null);
        public static readonly Currency ZAR = new Currency("ZAR", "South African rand", null, null);
        public static readonly Currency CAD = new Currency("CAD", "Canadian dollar", null, null);
        public static readonly Currency CNY = new Currency("CNY", "Chinese renminbi", null, null);
        public static readonly Currency KRW = new Currency("KRW", "South Korean won", null, null);
        public static readonly Currency MYR = new Currency("MYR", "Malaysian ringgit", null, null);
        public static readonly Currency NZD = new Currency("NZD", "New Zealand dollar", null, null);
        public static readonly Currency SGD = new Currency("SGD", "Singapore dollar", null, null);
        public static readonly Currency THB = new Currency("THB", "Thai baht", null, null);
        public static readonly Currency SIT = new Currency("SIT", "Slovenian tolar", null, null);

        /// <summary>
        /// Static initializers run in textual order and the static constructor runs after all of
        /// them, so both collections and every currency field exist before the scan fills them.
        /// </summary>
        private static readonly DictionaryMap<string, Currency> currenciesMap = new DictionaryMap<string, Currency>();
        /// <summary>
        /// Holds only the predefined currencies; codes added later by GetCurrencyByCode go into the
        /// map but never into this list.
        /// </summary>
        private static readonly List<Currency> currenciesList = new List<Currency>();

        static Currency()
        {
            AddCurrenciesToMapAndList();
        }

        /// <summary>
        /// Uses the code as the name too, so new Currency("XYZ") has Code and Name both "XYZ" and
        /// no dates.
        /// </summary>
        public Currency(string code):this(code, code, null, null)
        {
        }

        public Currency(string code, string name, DateTime? introductionDate, DateTime? expirationDate)
        {
            this._Code = code;
            this._Name = name;
            this.IntroductionDate = introductionDate;
            this.ExpirationDate = expirationDate;
        }

        private static void AddCurrenciesToMapAndList()
        {
            // GetFields() with no binding flags returns public fields only, and reflection does
            // not promise declaration order, so the list order may differ from the order above.
            foreach (FieldInfo field in typeof(Currency).GetFields())
            {
                // Only fields whose declared type is exactly Currency qualify; the private
                // collection fields are neither public nor of this type.
                if (typeof(Currency).Equals(field.FieldType))
                {
                    // Passing null reads a static field; every public Currency field here is
                    // static, so no instance is needed.
                    Currency storedCurrency = (Currency) field.GetValue(null);
                    if (!storedCurrency.Equals(DUMMY))
                    {
                        AddCurrency(storedCurrency);
                    }
                }
            }
        }

        private static void AddCurrency(Currency currency)
        {
            currenciesList.Add(currency);
            currenciesMap.Put(currency.Code, currency);
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Code
        {
            get
            {
                return _Code;
            }
            set
            {
                _Code = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public DateTime? IntroductionDate
        {
            get
            {
                return _IntroductionDate;
            }
            set
            {
                _IntroductionDate = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public DateTime? ExpirationDate
        {
            get
            {
                return _ExpirationDate;
            }
            set
            {
                _ExpirationDate = value;
            }
        }

        public string ToLocalizedString()
        {
            return _Name;
        }

        /// <summary>
        /// When the map lookup yields null, this creates a code-only Currency and stores it under
        /// that code, so the next call with the same code gets that stored instance. For example,
        /// GetCurrencyByCode("EUR") returns the EUR field, while the first GetCurrencyByCode("XYZ")
        /// creates a Currency named "XYZ" that never appears in GetCurrenciesList.
        /// </summary>
        public static Currency GetCurrencyByCode(string code)
        {
            Currency result = currenciesMap[code];
            if (result == null)
            {
                result = new Currency(code);
                currenciesMap.Put(code, result);
            }
            return result;
        }

        /// <summary>
        /// Returns the registry list itself rather than a copy, so every caller gets the same
        /// instance.
        /// </summary>
        public static IList<Currency> GetCurrenciesList()
        {
            return currenciesList;
        }

        /// <summary>
        /// Orders by Code using string.CompareTo, which compares with the current culture rather
        /// than ordinally.
        /// </summary>
        public int CompareTo(Currency o)
        {
            return Code.CompareTo(o.Code);
        }

        public static bool operator !=(Currency currency1, Currency currency2)
        {
            // The static object.Equals used here checks references and nulls before calling the
            // instance Equals. Two null operands are therefore equal and a single null is not,
            // without recursing into these operators.
            return !Equals(currency1, currency2);
        }

        public static bool operator ==(Currency currency1, Currency currency2)
        {
            return Equals(currency1, currency2);
        }

        public bool Equals(Currency currency)
        {
            // This == goes through the operator above; for a null argument object.Equals sees two
            // null references and returns true without calling back into this method.
            if (currency == null)
            {
                return false;
            }
            // Compares codes with the null-tolerant static object.Equals, which for strings is an
            // ordinal, case-sensitive match, so "usd" and "USD" differ.
            return Equals(this._Code, currency._Code);
        }

        public override bool Equals(object obj)
        {
            // The reference check short-cuts identical instances; any object that is not a
            // Currency becomes null through as and so compares unequal.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return Equals(obj as Currency);
        }

        public override int GetHashCode()
        {
            // Hashes the code alone to stay consistent with Equals, which also looks only at the
            // code.
            return _Code.GetHashCode();
        }

        public override string ToString()
        {
            // Returns the code, not the name; ToLocalizedString gives the name.
            return _Code;
        }
    }
}
