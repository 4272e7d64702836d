using System;

namespace SyvaRex.Server.Common.Attributes.Validation
{
    /// <summary>
    /// Use this attribute to validate max length of the property.
    /// </summary>
    /// 
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class LengthValidation : ValidationAttribute
    {
        /// <summary>
        /// Maximum number of characters a string value may have before a message is logged.
        /// </summary>
        private int _MaxLength;

        /// <summary>
        /// Initializes a new instance of the LengthValidation class.
        /// </summary>
        /// <param name="maxLength">Length to validate.</param>
        public LengthValidation(int maxLength)
        {
            _MaxLength = maxLength;
        }

        /// <summary>
        /// Validates length of the raw value and if it is invalid logs a message.
        /// </summary>
        /// <param name="target">Object represented by the attribute.</param>
        /// <param name="rawValue">Raw value of property to validate.</param>
        /// <param name="notification">Notification instance to log a message if length of the raw value is invalid.</param>
        protected override void Validate(object target, object rawValue, Notification notification)
        {
            // A null value is not a length error, so it passes here.
            if (rawValue == null)
            {
                return;
            }
            // Non-string values and empty strings always pass. A string of exactly _MaxLength
            // characters also passes: with 10, only 11 or more characters log a message.
            if (rawValue is string && !string.IsNullOrEmpty(rawValue.ToString()) && rawValue.ToString().Length > _MaxLength)
            {
                // "MaxLengthField" is the key passed with the text built by MaxLength(), so the
                // message shows the configured limit.
                LogMessage(notification, "MaxLengthField", MaxLength());
            }
        }

        /// <summary>
        /// Message when this validator fails
        /// </summary>
        public string MaxLength()
        {
            return "Maximum " + _MaxLength + " characters are allowed.";
        }
    }
}
