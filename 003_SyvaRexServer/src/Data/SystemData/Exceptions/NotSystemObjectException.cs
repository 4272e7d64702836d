/*
 * A PermissionException subtype with the usual set of constructors; the protected
 * SerializationInfo constructor lets it be rebuilt when deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.SystemData.Exceptions
{
    [Serializable]
    [DataContract]
    public class NotSystemObjectException : PermissionException
    {
        public NotSystemObjectException()
        {
        }

        protected NotSystemObjectException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public NotSystemObjectException(string message) : base(message)
        {
        }

        public NotSystemObjectException(string message, Exception inner) : base(message,inner)
        {
        }
    }
}
