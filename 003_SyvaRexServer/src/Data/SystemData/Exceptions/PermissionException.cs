/*
 * Exception for permission failures. It sits between ServerApplicationException and
 * InvalidLockTypeException, and each constructor forwards its arguments unchanged to the base.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Data.SystemData.Exceptions;

namespace SyvaRex.Server.Data.SystemData.Exceptions
{
    [Serializable]
    [DataContract]
    public class PermissionException : ServerApplicationException
    {
        public PermissionException()
        { }

        /// <summary>
        /// Deserialization constructor, which a [Serializable] exception needs to be rebuilt from
        /// SerializationInfo.
        /// </summary>
        protected PermissionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public PermissionException(string message)
            : base(message)
        {
        }

        public PermissionException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
