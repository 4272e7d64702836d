using System;
using System.Text.RegularExpressions;

namespace SyvaRex.Server.Common.Attributes.Validation
{
	/// <summary>
	/// EmailValidation
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]	
	public class EmailValidation : ValidationAttribute 
	{
		/// <summary>
		/// A null value passes, so emptiness is left to a required-field check. Any other value is
		/// compared as trimmed text, case-insensitively.
		/// </summary>
		protected override void Validate(
			object target, 
			object rawValue, 
			Notification notification) 
		{
			//Return imediately if the field does not contain data
			if(rawValue == null) 
				return;			
			Match match = Regex.Match(rawValue.ToString().Trim(),
				@"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$",
				RegexOptions.IgnoreCase );
			if(!match.Success) 
			{
				LogMessage(notification, "EmailValidation", 
					Notification.EmailValidation);
			}
		} // end of Validate
	} // end of EmailValidation	
}
