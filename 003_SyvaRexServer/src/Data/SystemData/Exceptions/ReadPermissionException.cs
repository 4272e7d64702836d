/*
 * Data-contract permission exception for read access, with the usual exception constructors, each
 * forwarding to PermissionException.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Data.SystemData.Exceptions;

namespace SyvaRex.Server.Data.SystemData.Exceptions
{
    [Serializable, DataContract]
    public class ReadPermissionException : PermissionException
    {
        public ReadPermissionException() { }

        /// <summary>
        /// Serialization constructor, used when an instance is rebuilt from SerializationInfo.
        /// </summary>
        protected ReadPermissionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public ReadPermissionException(string message)
            : base(message)
        { }

        public ReadPermissionException(string message, Exception inner)
            : base(message, inner)
        { }
    }
}
