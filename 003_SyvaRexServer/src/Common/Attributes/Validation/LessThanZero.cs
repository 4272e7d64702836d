/*
 * Validation rule for properties: it adds a "LessThanZero" message to the notification whenever
 * the raw value is a zero or positive number of a supported type.
 */
namespace SyvaRex.Server.Common.Attributes.Validation
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class LessThanZero : ValidationAttribute
    {
        protected override void Validate(object target, object rawValue, Notification notification)
        {
            // Each branch matches one exact boxed type (int, double, float, byte, decimal, short
            // or long), so -3 as an int adds no message and 0 adds one. A null, or a value of any
            // other type such as uint or string, matches no branch and adds nothing.
            if ((rawValue is int) && ((int)rawValue) >= 0)
            {
                LogMessage(notification, "LessThanZero", Notification.LessThanZero);
            }
            else if ((rawValue is double) && ((double)rawValue) >= 0)
            {
                LogMessage(notification, "LessThanZero", Notification.LessThanZero);
            }
            else if ((rawValue is float) && ((float)rawValue) >= 0)
            {
                LogMessage(notification, "LessThanZero", Notification.LessThanZero);
            }
            else if ((rawValue is byte) && ((byte)rawValue) >= 0)
            {
                LogMessage(notification, "LessThanZero", Notification.LessThanZero);
            }
            else if ((rawValue is decimal) && ((decimal)rawValue) >= 0)
            {
                LogMessage(notification, "LessThanZero", Notification.LessThanZero);
            }
            else if ((rawValue is short) && ((short)rawValue) >= 0)
            {
                LogMessage(notification, "LessThanZero", Notification.LessThanZero);
            }
            else if ((rawValue is long) && ((long)rawValue) >= 0)
            {
                LogMessage(notification, "LessThanZero", Notification.LessThanZero);
            }
        }
    }
}
