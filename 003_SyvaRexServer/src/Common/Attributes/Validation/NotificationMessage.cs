using System;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Server.Common.Attributes.Validation
{
    /// <summary>
    /// Represents a message to log in a Notification object.
    /// </summary>
    [Serializable]
    public class NotificationMessage : IEquatable<NotificationMessage>
    {
        private string _FieldName;
        private string _MessageKey;
        private string _Message;

        /// <summary>
        /// Initializes a notification message.
        /// </summary>
        /// <param name="fieldName">The field being validated.</param>
        /// <param name="messageKey">The key to use when retrieving the message.</param>
        /// <param name="message">The message to use if the key not found.</param>
        public NotificationMessage(string fieldName, string messageKey, string message)
        {
            _MessageKey = messageKey;
            _FieldName = fieldName;
            _Message = message;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the field being validated.
        /// </summary>
        public string FieldName
        {
            get { return _FieldName; }
            set { _FieldName = value; }
        }

        /// <summary>
        /// Gets or sets the message. If the message key is not found, 
        /// the default message is returned.
        /// </summary>
        public string Message
        {
            get
            {
                // Expects the lookup to return the key itself when no translation exists; the
                // stored message is then the fallback. A null return would throw here.
                string message = LocalizationManager.GetLocalizedText(_MessageKey);
                if (!message.Equals(_MessageKey))
                {
                    return message;
                }
                return _Message;
            }
            set { _Message = value; }
        }

        /// <summary>
        /// Gets or sets the message key.
        /// </summary>
        public string MessageKey
        {
            get { return _MessageKey; }
            set { _MessageKey = value; }
        }
        #endregion

        #region IEquatable<NotificationMessage> Members

        public bool Equals(NotificationMessage notificationMessage)
        {
            if (notificationMessage == null)
            {
                return false;
            }
            // Equality uses field name and key only, so the same rule on the same field counts as
            // one message whatever its text.
            return object.Equals(_FieldName, notificationMessage._FieldName)
                && object.Equals(_MessageKey, notificationMessage._MessageKey);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return Equals(obj as NotificationMessage);
        }

        public override int GetHashCode()
        {
            // Matches Equals by using only field name and key, but throws if either is null even
            // though Equals allows null.
            return _FieldName.GetHashCode() + 29 * _MessageKey.GetHashCode();
        }

        public override string ToString()
        {
            // Shows the stored message, not the localized one from Message.
            return String.Format("Field {0}:  {1}", _FieldName, _Message);
        }
        #endregion
    }
}
