/*
 * Validation attribute that records a NotEqualToZero message when a property's raw value is a zero
 * of one of seven numeric types.
 */
using System;

namespace SyvaRex.Server.Common.Attributes.Validation
{
    [AttributeUsage(AttributeTargets.Property)]
    public class NotEqualToZero : ValidationAttribute
    {
        /// <summary>
        /// Each test matches the boxed runtime type exactly, so a null value never produces a
        /// message, and neither does any type not listed here, such as UInt32 or SByte. A nullable
        /// property that has a value boxes to its underlying type and is checked like the plain
        /// one.
        /// </summary>
        protected override void Validate(Object target, Object rawValue, Notification notification)
        {
            if ((rawValue is Int32) && ((Int32)rawValue == 0))
            {
                // Each branch returns after logging, so one value yields at most one message.
                LogMessage(notification, "NotEqualToZero", Notification.NotEqualToZero);
                return;
            }
            // Negative zero compares equal to zero and is flagged, while NaN is not.
            if ((rawValue is Double) && ((Double)rawValue == 0))
            {
                LogMessage(notification, "NotEqualToZero", Notification.NotEqualToZero);
                return;
            }
            if ((rawValue is Single) && ((Single)rawValue == 0))
            {
                LogMessage(notification, "NotEqualToZero", Notification.NotEqualToZero);
                return;
            }
            if ((rawValue is Byte) && ((Byte)rawValue == 0))
            {
                LogMessage(notification, "NotEqualToZero", Notification.NotEqualToZero);
                return;
            }
            if ((rawValue is Decimal) && ((Decimal)rawValue == 0))
            {
                LogMessage(notification, "NotEqualToZero", Notification.NotEqualToZero);
                return;
            }
            if ((rawValue is Int16) && ((Int16)rawValue == 0))
            {
                LogMessage(notification, "NotEqualToZero", Notification.NotEqualToZero);
                return;
            }
            if ((rawValue is Int64) && ((Int64)rawValue == 0))
            {
                LogMessage(notification, "NotEqualToZero", Notification.NotEqualToZero);
                return;
            }
        }
    }
}
