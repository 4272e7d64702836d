// A small replacement for the DevExpress WinForms controls, written for this project; it is not the
// vendor's code. Input masks: a Simple mask is handed on to System.Windows.Forms.MaskedTextBox (the
// mask characters 0 9 # L ? A a & C and literals mean the same there); RegEx masks check the text,
// Numeric and DateTime masks are .NET format strings.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType
    {
        None,
        DateTime,
        DateTimeAdvancingCaret,
        Numeric,
        RegEx,
        Regular,
        Simple,
        Custom
    }

    public class MaskProperties
    {
        private string _EditMask = string.Empty;
        private MaskType _MaskType = MaskType.None;
        private bool _UseMaskAsDisplayFormat;
        private bool _IgnoreMaskBlank = true;
        private bool _SaveLiteral = true;
        private char _PlaceHolder = '_';

        public event EventHandler Changed;

        public string EditMask { get { return _EditMask; } set { _EditMask = value ?? string.Empty; OnChanged(); } }
        public MaskType MaskType { get { return _MaskType; } set { _MaskType = value; OnChanged(); } }
        public bool UseMaskAsDisplayFormat { get { return _UseMaskAsDisplayFormat; } set { _UseMaskAsDisplayFormat = value; OnChanged(); } }
        public bool IgnoreMaskBlank { get { return _IgnoreMaskBlank; } set { _IgnoreMaskBlank = value; OnChanged(); } }
        public bool SaveLiteral { get { return _SaveLiteral; } set { _SaveLiteral = value; OnChanged(); } }
        public char PlaceHolder { get { return _PlaceHolder; } set { _PlaceHolder = value; OnChanged(); } }

        /// <summary>
        /// True when a mask is set and in force.
        /// </summary>
        public bool IsActive
        {
            get { return _MaskType != MaskType.None && !string.IsNullOrEmpty(_EditMask); }
        }

        /// <summary>
        /// True when the mask is typed through a MaskedTextBox.
        /// </summary>
        public bool UsesMaskedTextBox
        {
            get { return IsActive && (_MaskType == MaskType.Simple || _MaskType == MaskType.Regular); }
        }

        public void Assign(MaskProperties source)
        {
            if (source == null)
                return;
            _EditMask = source._EditMask;
            _MaskType = source._MaskType;
            _UseMaskAsDisplayFormat = source._UseMaskAsDisplayFormat;
            _IgnoreMaskBlank = source._IgnoreMaskBlank;
            _SaveLiteral = source._SaveLiteral;
            _PlaceHolder = source._PlaceHolder;
            OnChanged();
        }

        /// <summary>
        /// The value shown through the mask (used when UseMaskAsDisplayFormat is set).
        /// </summary>
        public string FormatValue(object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            if (!IsActive)
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            switch (_MaskType)
            {
                case MaskType.Simple:
                case MaskType.Regular:
                    MaskedTextProvider provider = new MaskedTextProvider(_EditMask, CultureInfo.CurrentCulture);
                    provider.Set(Convert.ToString(value, CultureInfo.CurrentCulture));
                    return provider.ToString(false, true);
                case MaskType.Numeric:
                case MaskType.DateTime:
                case MaskType.DateTimeAdvancingCaret:
                    IFormattable formattable = value as IFormattable;
                    if (formattable != null)
                    {
                        try
                        {
                            return formattable.ToString(_EditMask, CultureInfo.CurrentCulture);
                        }
                        catch (FormatException)
                        {
                        }
                    }
                    return Convert.ToString(value, CultureInfo.CurrentCulture);
                default:
                    return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Whether typed text satisfies the mask; an empty text passes when IgnoreMaskBlank is set.
        /// </summary>
        public bool IsValid(string text)
        {
            if (!IsActive)
                return true;
            if (string.IsNullOrEmpty(text))
                return _IgnoreMaskBlank;
            switch (_MaskType)
            {
                case MaskType.RegEx:
                    return Regex.IsMatch(text, "^(?:" + _EditMask + ")$");
                case MaskType.Numeric:
                    decimal number;
                    return decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out number);
                case MaskType.DateTime:
                case MaskType.DateTimeAdvancingCaret:
                    DateTime date;
                    return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date);
                default:
                    return true;
            }
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
