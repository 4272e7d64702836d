/*
 * Validation attribute for properties that reports a message when a numeric value is negative.
 * Validate tests the raw value against one numeric type after another. On the first negative match
 * it logs the GreaterThanOrEqualToZero message into the notification and returns, so one value
 * adds at most one message.
 */
using System;

namespace SyvaRex.Server.Common.Attributes.Validation
{
    /// <summary>
    /// This attribute represents value >= 0. Works only for numbers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GreaterThanOrEqualToZero : ValidationAttribute
    {
        /// <summary>
        /// Only int, double, float, byte, decimal, short and long are tested. A value of any other
        /// type, or null, falls through every check and adds no message. Zero passes: -1 is
        /// reported and 0 is not.
        /// </summary>
        protected override void Validate(object target, object rawValue, Notification notification)
        {
            // The is test has to come before the cast, because unboxing needs the exact boxed
            // type; casting a boxed int to long, for example, would throw.
            if (rawValue is int && (int) rawValue < 0)
            {
                LogMessage(notification, "GreaterThanOrEqualToZero", Notification.GreaterThanOrEqualToZero);
                return;
            }
            if (rawValue is double && (double)rawValue < 0)
            {
                LogMessage(notification, "GreaterThanOrEqualToZero", Notification.GreaterThanOrEqualToZero);
                return;
            }
            if (rawValue is float && (float)rawValue < 0)
            {
                LogMessage(notification, "GreaterThanOrEqualToZero", Notification.GreaterThanOrEqualToZero);
                return;
            }
            if (rawValue is byte && (byte)rawValue < 0)
            {
                LogMessage(notification, "GreaterThanOrEqualToZero", Notification.GreaterThanOrEqualToZero);
                return;
            }
            if (rawValue is decimal && (decimal)rawValue < 0.00M)
            {
                LogMessage(notification, "GreaterThanOrEqualToZero", Notification.GreaterThanOrEqualToZero);
                return;
            }
            if (rawValue is short && (short)rawValue < 0)
            {
                LogMessage(notification, "GreaterThanOrEqualToZero", Notification.GreaterThanOrEqualToZero);
                return;
            }
            if (rawValue is long && (long)rawValue < 0)
            {
                LogMessage(notification, "GreaterThanOrEqualToZero", Notification.GreaterThanOrEqualToZero);
                return;
            }
        }
    }
}
