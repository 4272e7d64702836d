/*
 * Obsolete permission exception for show access, with the usual exception constructors, each
 * forwarding to PermissionException.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Data.SystemData.Exceptions;

namespace SyvaRex.Server.Data.SystemData.Exceptions
{
    [Serializable]
    [Obsolete()]
    public class ShowPermissionException : PermissionException
    {
        public ShowPermissionException() { }

        /// <summary>
        /// Serialization constructor, used when an instance is rebuilt from SerializationInfo.
        /// </summary>
        protected ShowPermissionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public ShowPermissionException(string message)
            : base(message)
        { }

        public ShowPermissionException(string message, Exception inner)
            : base(message, inner)
        { }
    }
}
