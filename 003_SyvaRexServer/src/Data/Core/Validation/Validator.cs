/*
 * Collects the ValidationAttribute instances on a type's public properties and runs each one
 * against an object, gathering the results in a single Notification. The session overload runs
 * these attribute checks first. Then, if the entity implements IValidated, it calls that entity's
 * own Validate with the session and the same Notification.
 */
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Data.Core.Entity;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SyvaRex.Server.Data.Core.Validation
{
    public class Validator
    {
        public static List<ValidationAttribute> ScanType (System.Type type)
        {
            List<ValidationAttribute> validatedMembers = new List<ValidationAttribute>();
            PropertyInfo[] properties = type.GetProperties();

            foreach (PropertyInfo info in properties)
            {
                Attribute[] attributes = Attribute.GetCustomAttributes(info, typeof(ValidationAttribute));

                foreach (Attribute attr in attributes)
                {
                    var validationAttribute = (ValidationAttribute)attr;
                    // Records on each attribute instance the property it was found on, before it
                    // is added to the list.
                    validationAttribute.Property = info;

                    validatedMembers.Add(validationAttribute);
                }
            }
            return validatedMembers;
        }

        public static Notification ValidateObject(object target)
        {
            // The type is scanned by reflection on every call, and nothing is cached between
            // calls.
            List<ValidationAttribute> validations = ScanType(target.GetType());
            Notification notification = new Notification();
            foreach (ValidationAttribute valAttr in validations)
            {
                valAttr.Validate(target, notification);
            }
            return notification;
        }

        public static Notification ValidateObject(ISession session, IGenericBaseEntity target)
        {
            Notification notification = ValidateObject(target);

            if (target is IValidated)
                ((IValidated)target).Validate(session, notification);

            return notification;
        }
    }
}
