/*
 * Exception for an invalid lock type. It derives from PermissionException, so handlers for that
 * type also catch it, and each constructor passes its arguments to the base.
 */
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.SystemData.Exceptions
{
    [Serializable]
    [DataContract]
    public class InvalidLockTypeException : PermissionException
    {
        public InvalidLockTypeException()
        { }

        /// <summary>
        /// Protected constructor used to rebuild an instance from SerializationInfo when it is
        /// deserialized.
        /// </summary>
        protected InvalidLockTypeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public InvalidLockTypeException(string message)
            : base(message)
        {
        }

        public InvalidLockTypeException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
