using System;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Common.Attributes;
using log4net;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Common.Core.Exceptions;
using System.Reflection;

namespace SyvaRex.Server.Common.Attributes.Validation
{
    /// <summary>
    /// Abstract class for validation attributes. Validation attributes are used to
    /// indicate the validation rules of an entity's field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class ValidationAttribute : ASimpleCustomAttribute
    {
        /// <summary>
        /// Must be set before Validate, LogMessage or PropertyName are used; until then they throw
        /// NullReferenceException.
        /// </summary>
        private PropertyInfo _Property;

        /// <summary>
        /// Validates the value of the field. If the validation fails, a
        /// NotificationMessage should be added to the notifications. Use
        /// LogMessage as a convenient method to add the NotificationMessage.
        /// </summary>
        /// <param name="target">The entity being validated.</param>
        /// <param name="rawValue">The value of the ValidationException.Property of the entity </param>
        /// <param name="notification">The object used to log a NotificationMessage.</param>
        protected abstract void Validate(object target, object rawValue, Notification notification);

        /// <summary>
        /// Validates the field in the target and logs any validation failures.
        /// </summary>
        /// <param name="target">The entity being validated.</param>
        /// <param name="notification">The object used to log a NotificationMessage.</param>
        public void Validate(object target, Notification notification)
        {
            object value = _Property.GetValue(target, null);
            this.Validate(target, value, notification);
        }

        protected void LogMessage(Notification notification, string key, string message)
        {
            // Messages are registered under the property name, so they attach to the field being
            // validated.
            notification.RegisterMessage(this.Property.Name, key, message);
        }

        #region Properties
        /// <summary>
        /// PropertyInfo for field to validate.
        /// </summary>
        public PropertyInfo Property
        {
            get { return _Property; }
            set { _Property = value; }
        }

        public string PropertyName
        {
            get { return _Property.Name; }
        }
        #endregion
    }


    /// <summary>
    /// Attribute to use when a field must not be null, empty, or not the
    /// minimum date.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class RequiredAttribute : ValidationAttribute
    {
        /// <summary>
        /// Dates earlier than this count as unset, which covers DateTime.MinValue.
        /// </summary>
        private static DateTime MIN_DATE = new DateTime(1890, 1, 1);

        protected override void Validate(object target, object rawValue, Notification notification)
        {
            //check for default values that are not accepted
            if (rawValue == null)
            {
                LogMessage(notification, "RequiredField", Notification.RequiredField);
                // Each check returns after one message, so a field gets at most one RequiredField
                // notification per validation.
                return;
            }

            // Only null or empty strings fail; whitespace-only text passes.
            if (rawValue is string && String.IsNullOrEmpty(rawValue.ToString()))
            {
                LogMessage(notification, "RequiredField", Notification.RequiredField);
                return;
            }

            // Boxed DateTime is compared with the cutoff; 1889-12-31 fails and 1890-01-01 passes.
            if (rawValue is DateTime && MIN_DATE.CompareTo(rawValue) > 0)
            {
                LogMessage(notification, "RequiredField", Notification.RequiredField);
                return;
            }

            // Enums use a member named EnumNull to mean "no value", and a property holding it is
            // reported as missing.
            if (rawValue.GetType().IsEnum && String.Equals(rawValue.ToString(), "EnumNull"))
            {
                LogMessage(notification, "RequiredField", Notification.RequiredField);
                return;
            }
        }
    }
}
