/*
 * Property validation attribute: Validate casts the value to int and logs
 * IntegerInRangeNotification to the notification when the value falls outside the inclusive
 * bounds.
 */
using Iesi.Collections.Generic;

namespace SyvaRex.Server.Common.Attributes.Validation
{
	[System.AttributeUsage(System.AttributeTargets.Property)]
	public class IntegerInRange : ValidationAttribute
	{
		public static string IntegerInRangeNotification = "The number is not in range.";

		private readonly int _MaximumValue;
		private readonly int _MinimumValue;

		/// <summary>
		/// The maximum comes first, so IntegerInRange(10, 1) accepts 1 through 10.
		/// </summary>
		public IntegerInRange(int maxValue, int minValue)
		{
			_MaximumValue = maxValue;
			_MinimumValue = minValue;
		}

		protected override void Validate(object target, object rawValue, Notification notification)
		{
			int val = (int)rawValue;
			if (val > _MaximumValue || val < _MinimumValue)
			{
				LogMessage(notification, "IntegerInRange", IntegerInRangeNotification);
			}
		}
	}
}
