/*
 * Collects validation messages, each tied to a field name and a key. Validation attributes add
 * entries through RegisterMessage. Callers then check IsValid or read the messages for one field.
 * Only AllMessages is a DataMember, so the message list is what gets serialized and restored.
 */
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System;

namespace SyvaRex.Server.Common.Attributes.Validation
{
    [Serializable]
    [DataContract]
    public class Notification
    {
        /// <summary>
        /// Messages are stored in the order they were registered, and the same message can be
        /// stored more than once.
        /// </summary>
        private List<NotificationMessage> _List = new List<NotificationMessage>();

        /// <summary>
        /// Shared message texts that validation attributes pass to LogMessage.
        /// </summary>
        public static readonly string RequiredField = "Required Field";
        public static readonly string GreaterThanZero = "Greater than zero";
        public static readonly string LessThanZero = "Less than zero";
        public static readonly string GreaterThanOrEqualToZero = "Greater than or equal to zero";
        public static readonly string LessThanOrEqualToZero = "Less than or equal to zero";
        public static readonly string NotEqualToZero = "Not equal to zero";
        public static readonly string InvalidFormat = "Invalid Format";
        public static readonly string EmailValidation = "Email is not valid.";

        /// <summary>
        /// The object counts as valid only while no message at all has been registered, for any
        /// field.
        /// </summary>
        public bool IsValid()
        {
            return _List.Count == 0;
        }

        public void RegisterMessage(string fieldName, string key, string message)
        {
            _List.Add(new NotificationMessage(fieldName, key, message));
        }

        public string[] GetMessages(string fieldName)
        {
            // Matches the field name exactly and case-sensitively, and keeps the order in which
            // messages were registered.
            List<NotificationMessage> l = _List.FindAll(delegate(NotificationMessage m) { return m.FieldName == fieldName; });
            String[] messages = new String[l.Count];
            for (int i = 0; i < l.Count; i++)
            {
                messages[i] = l[i].Message;
            }
            return messages;
        }

        /// <summary>
        /// Example: messages "a" and "b" give " - a", a newline, then " - b", with no newline at
        /// the end. A field with no messages gives an empty string.
        /// </summary>
        public string GetFormatedMessages(string fieldName)
        {
            String[] messages = GetMessages(fieldName);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < messages.Length; i++)
            {
                String m = messages[i];
                sb.Append(" - ");
                sb.Append(m);
                if (i < messages.Length - 1)
                {
                    sb.Append(Environment.NewLine);
                }
            }
            return sb.ToString();
        }

        [DataMember]
        public NotificationMessage[] AllMessages
        {
            get { return _List.ToArray(); }
            // Replaces the whole list with a copy of the given array. A null array makes the List
            // constructor throw.
            set { _List = new List<NotificationMessage>(value); }
        }

        /// <summary>
        /// Builds a new message and finds it through List.Contains, so the result depends on how
        /// NotificationMessage defines Equals.
        /// </summary>
        public bool HasMessage(string fieldName, string key, string messageText)
        {
            NotificationMessage message = new NotificationMessage(fieldName, key, messageText);
            return _List.Contains(message);
        }
    }
}
