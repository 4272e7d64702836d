/*
 * A PermissionException for execute permissions. It offers the usual exception constructors,
 * including the protected one used for deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.SystemData.Exceptions
{
    [Serializable]
    [DataContract]
    public class ExecutePermissionException : PermissionException
    {
        public ExecutePermissionException(){}

        /// <summary>
        /// Required so that serialized instances can be rebuilt.
        /// </summary>
        protected ExecutePermissionException(SerializationInfo info, StreamingContext context) : base(info, context){}

        public ExecutePermissionException(string message) : base(message){}
        public ExecutePermissionException(string message, Exception inner) : base(message, inner){}
    }
}
