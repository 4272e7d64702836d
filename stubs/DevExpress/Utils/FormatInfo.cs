// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. FormatInfo turns cell values into display text with the .NET formatting of
// IFormattable values (String.Format), as the WinForms controls show it.
using System;
using System.Globalization;

namespace DevExpress.Utils
{
    public enum FormatType
    {
        None,
        Numeric,
        DateTime,
        Custom
    }

    /// <summary>
    /// How a value is shown: the format kind and a .NET format string ("N2", "d", "{0:c}" ...).
    /// </summary>
    public class FormatInfo
    {
        private FormatType _FormatType = FormatType.None;
        private string _FormatString = string.Empty;
        private IFormatProvider _Format;

        public event EventHandler Changed;

        public FormatType FormatType
        {
            get { return _FormatType; }
            set { _FormatType = value; OnChanged(); }
        }

        public string FormatString
        {
            get { return _FormatString; }
            set { _FormatString = value ?? string.Empty; OnChanged(); }
        }

        /// <summary>
        /// The culture or custom provider used to format; the current culture when null.
        /// </summary>
        public IFormatProvider Format
        {
            get { return _Format; }
            set { _Format = value; OnChanged(); }
        }

        public bool IsEmpty
        {
            get { return _FormatType == FormatType.None && string.IsNullOrEmpty(_FormatString); }
        }

        public void Assign(FormatInfo source)
        {
            if (source == null)
                return;
            _FormatType = source._FormatType;
            _FormatString = source._FormatString;
            _Format = source._Format;
            OnChanged();
        }

        public void Reset()
        {
            _FormatType = FormatType.None;
            _FormatString = string.Empty;
            _Format = null;
            OnChanged();
        }

        /// <summary>
        /// The display text of a value. Numbers take the string only for Numeric/Custom, dates for
        /// DateTime/Custom; a string with "{0" is used as a composite format.
        /// </summary>
        public virtual string GetDisplayText(object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            IFormatProvider provider = _Format ?? CultureInfo.CurrentCulture;
            if (_FormatType == FormatType.None || string.IsNullOrEmpty(_FormatString))
                return Convert.ToString(value, provider);
            bool applies = _FormatType == FormatType.Custom
                || (_FormatType == FormatType.Numeric && IsNumber(value))
                || (_FormatType == FormatType.DateTime && value is DateTime);
            if (!applies)
                return Convert.ToString(value, provider);
            try
            {
                if (_FormatString.Contains("{0"))
                    return string.Format(provider, _FormatString, value);
                IFormattable formattable = value as IFormattable;
                if (formattable != null)
                    return formattable.ToString(_FormatString, provider);
                return Convert.ToString(value, provider);
            }
            catch (FormatException)
            {
                return Convert.ToString(value, provider);
            }
        }

        internal static bool IsNumber(object value)
        {
            return value is int || value is long || value is short || value is byte || value is decimal
                || value is double || value is float || value is uint || value is ulong || value is ushort
                || value is sbyte;
        }

        protected virtual void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
