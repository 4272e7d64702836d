/*
 * Represents an amount of money as a nullable decimal tied to a Currency, with arithmetic, sign
 * tests, ordering and equality. Every arithmetic method returns a new Money in this instance's
 * currency and leaves this one unchanged. Add and Subtract refuse an operand in another currency.
 * The Currency setter turns null into a fresh EUR currency, so every public constructor ends with
 * a non-null currency. Arithmetic, sign tests and CompareTo read Amount.Value, so they throw
 * InvalidOperationException when the amount is null.
 */
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Business.MoneyArchetype
{
    [Serializable, DataContract]
    public class Money : IComparable<Money>, IEquatable<Money>
    {
        private Decimal? _Amount;
        private Currency _Currency;

        /// <summary>
        /// Runs no setter, so both fields stay null here; the EUR fallback applies only when the
        /// Currency property is set.
        /// </summary>
        protected Money()
        {
        }

        public Money(Decimal? value)
            : this(value, (Currency)null)
        {
        }

        /// <summary>
        /// Decimal.Parse uses the current culture and throws FormatException for text it cannot
        /// read; the currency then becomes EUR through the setter.
        /// </summary>
        public Money(string value)
            : this(Decimal.Parse(value), (Currency)null)
        {
        }

        public Money(string value, Currency currency)
            : this(Decimal.Parse(value), currency)
        {
        }


        public Money(Decimal? amount, Currency currency)
        {
            Amount = amount;
            Currency = currency;
        }

        [DataMember]
        public Decimal? Amount
        {
            get { return this._Amount; }
            set { this._Amount = value; }
        }

        [DataMember]
        public Currency Currency
        {
            get { return this._Currency; }
            set
            {
                // Deserializing the DataMember also goes through this setter, so a null currency
                // in a payload comes back as EUR.
                this._Currency = GetDefaultCurrencyIfNull(value);
            }
        }

        public Money(Decimal? amount, string currencyCode)
        {
            Amount = amount;
            Currency = Currency.GetCurrencyByCode(currencyCode);
        }

        private static Currency GetDefaultCurrencyIfNull(Currency currency)
        {
            return currency ?? Money.GetDefaultCurrency();
        }

        public static Currency GetDefaultCurrency()
        {
            // Builds a new instance on each call, so no default currency object is shared between
            // Money values.
            return new Currency("EUR");
        }

        public String ToLocalizedAmountString()
        {
            return this._Amount.ToString();
        }

        public String ToLocalizedString()
        {
            // A null amount adds nothing to the string, leaving only the space and the currency
            // text.
            return this._Amount + " " + this._Currency;
        }

        public override String ToString()
        {
            return ToLocalizedString();
        }

        public Money Multiply(Decimal? multiplicand)
        {
            return new Money(Decimal.Multiply(this._Amount.Value, multiplicand.Value), this._Currency);
        }

        public Money Add(Money augend)
        {
            // A null operand returns this same instance, not a copy. Otherwise the currencies must
            // compare equal: 10 EUR plus 5 EUR gives a new 15 EUR, while 10 EUR plus 5 in another
            // currency throws.
            if (augend != null)
            {
                if (this.Currency.CompareTo(augend.Currency) != 0)
                    throw new InvalidOperationException("Currencies do not match.");
                return new Money(Decimal.Add(this._Amount.Value, augend.Amount.Value), this._Currency);
            }
            return this;
        }

        public Money Subtract(Money subtrahend)
        {
            if (subtrahend != null)
            {
                if (this.Currency.CompareTo(subtrahend.Currency) != 0)
                    throw new InvalidOperationException("Currencies do not match.");
                return new Money(Decimal.Subtract(this._Amount.Value, subtrahend.Amount.Value), this._Currency);
            }
            return this;
        }

        public Money Divide(Decimal? divisor)
        {
            // Uses decimal division, so a zero divisor throws DivideByZeroException and a null
            // divisor throws InvalidOperationException.
            return new Money(Decimal.Divide(_Amount.Value, divisor.Value), _Currency);
        }

        public Money Negate()
        {
            return new Money(Decimal.Negate(_Amount.Value), _Currency);
        }

        public bool EqualTo(Money money)
        {
            return (CompareTo(money) == 0);
        }

        public bool LessThan(Money money)
        {
            return (CompareTo(money) < 0);
        }

        public bool greaterThan(Money money)
        {
            return (CompareTo(money) > 0);
        }

        public Money newAmount(Decimal amount)
        {
            return new Money(amount, this.Currency);
        }

        public bool IsNegative()
        {
            return ((this._Amount.Value.CompareTo(Decimal.Zero)) < 0);
        }

        public bool IsPositive()
        {
            return ((this._Amount.Value.CompareTo(Decimal.Zero)) > 0);
        }

        public bool IsZero()
        {
            return ((this._Amount.Value.CompareTo(Decimal.Zero)) == 0);
        }

        #region IComparable<Money> Members

        public int CompareTo(Money money)
        {
            // Money in different currencies is ordered by the currencies alone, whatever the
            // amounts. Only equal currencies fall through to comparing amounts. The argument must
            // not be null, since its Currency is read.
            if (!this.Currency.Equals(money.Currency))
                return Currency.CompareTo(money.Currency);

            // The other amount is boxed, and a null one boxes to null, which
            // Decimal.CompareTo(object) ranks below any value.
            return Amount.Value.CompareTo(money.Amount);
        }

        #endregion

        #region IEquatable<Money> Members

        public bool Equals(Money money)
        {
            if (money == null)
            {
                return false;
            }
            else
            {
                // Compares the nullable amounts with ==, so two null amounts match. Currencies are
                // compared through object.Equals, which also treats two nulls as equal.
                return ((_Amount == money._Amount) && (object.Equals(_Currency, money._Currency)));
            }
        }
        #endregion

        public override bool Equals(Object obj)
        {
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            else
            {
                return this.Equals((obj as Money));
            }
        }

        public override int GetHashCode()
        {
            // Adds the amount hash to 29 times the currency hash. A null amount hashes to 0, and a
            // null currency contributes 0.
            return ((_Amount.GetHashCode() + (29 * ((_Currency != null) ? _Currency.GetHashCode() : 0))));
        }

    }
}
