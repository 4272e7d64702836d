/*
 * A PermissionException subtype with no added state. Its four constructors only forward to the
 * base, and the protected one supports runtime serialization, so the exception can be rebuilt from
 * SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.SystemData.Exceptions
{
    [Serializable]
    [DataContract]
    public class DeletePermissionException : PermissionException
    {
        public DeletePermissionException()
        {
        }

        protected DeletePermissionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public DeletePermissionException(string message)
            : base(message)
        {
        }

        public DeletePermissionException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
