/*
 * A property validator that logs a GreaterThanZero message to the notification when the value is a
 * boxed Int32, Double, Single, Byte, Decimal, Int16 or Int64 that is zero or below. A null value,
 * or a value of any other type, logs nothing.
 */
using System;

namespace SyvaRex.Server.Common.Attributes.Validation
{
	[AttributeUsage(AttributeTargets.Property)]
	public class GreaterThanZero : ValidationAttribute
	{		

		#region Protected Methods

		protected override void Validate(object target, object rawValue, Notification notification)
		{
			// Each test checks the exact boxed type, so a boxed int never matches the Int64
			// branch. For example, -3 as Int32 logs once, and 0L logs through the Int64 check.
			if (rawValue is Int32 && (int) rawValue <= 0 )
			{
			    LogMessage(notification, "GreaterThanZero", Notification.GreaterThanZero );
			}
            if (rawValue is Double && (double)rawValue <= 0d)
            {
                LogMessage(notification, "GreaterThanZero", Notification.GreaterThanZero);
            }
            if (rawValue is Single && (float)rawValue <= 0f)
            {
                LogMessage(notification, "GreaterThanZero", Notification.GreaterThanZero);
            }
            // A Byte cannot be negative, so this check fires only for 0.
            if (rawValue is Byte && (byte)rawValue <= 0)
            {
                LogMessage(notification, "GreaterThanZero", Notification.GreaterThanZero);
            }
            if (rawValue is Decimal && (decimal)rawValue <= 0)
            {
                LogMessage(notification, "GreaterThanZero", Notification.GreaterThanZero);
            }
            if (rawValue is Int16 && (short)rawValue <= 0)
            {
                LogMessage(notification, "GreaterThanZero", Notification.GreaterThanZero);
            }
            if (rawValue is Int64 && (long)rawValue <= 0)
            {
                LogMessage(notification, "GreaterThanZero", Notification.GreaterThanZero);
            }
		}

		#endregion		
	}
}
