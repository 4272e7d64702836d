/*
 * Property validation that logs a message when a value is above zero. Only the seven numeric types
 * it checks are tested; any other value passes without a message.
 */
using System;

namespace SyvaRex.Server.Common.Attributes.Validation
{
    [AttributeUsage(AttributeTargets.Property)]
    public class LessThanOrEqualToZero : ValidationAttribute
    {
        /// <summary>
        /// Examples: int 5 or decimal 0.1 logs the message once; 0 or -3 passes. A byte cannot be
        /// negative, so any non-zero byte fails. A uint, a string or null matches no branch and
        /// logs nothing.
        /// </summary>
        protected override void Validate(object target, object rawValue, Notification notification)
        {
            if (rawValue is int && (int)rawValue > 0)
            {
                LogMessage(notification, "LessThanOrEqualToZero", Notification.LessThanOrEqualToZero);
            }
            else if (rawValue is double && (double)rawValue > 0)
            {
                LogMessage(notification, "LessThanOrEqualToZero", Notification.LessThanOrEqualToZero);
            }
            else if (rawValue is float && (float)rawValue > 0)
            {
                LogMessage(notification, "LessThanOrEqualToZero", Notification.LessThanOrEqualToZero);
            }
            else if (rawValue is byte && (byte)rawValue > 0)
            {
                LogMessage(notification, "LessThanOrEqualToZero", Notification.LessThanOrEqualToZero);
            }
            else if (rawValue is decimal && (decimal)rawValue > 0)
            {
                LogMessage(notification, "LessThanOrEqualToZero", Notification.LessThanOrEqualToZero);
            }
            else if (rawValue is short && (short)rawValue > 0)
            {
                LogMessage(notification, "LessThanOrEqualToZero", Notification.LessThanOrEqualToZero);
            }
            else if (rawValue is long && (long)rawValue > 0)
            {
                LogMessage(notification, "LessThanOrEqualToZero", Notification.LessThanOrEqualToZero);
            }
        }
    }
}
