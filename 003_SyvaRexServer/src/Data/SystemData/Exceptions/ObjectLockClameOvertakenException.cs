/*
 * A PermissionException subtype with the four usual exception constructors, each passing straight
 * to the base; it adds no state of its own.
 */
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.SystemData.Exceptions
{
    [Serializable]
    [DataContract]
    public class ObjectLockClameOvertakenException : PermissionException
    {
        #region Constructors

        public ObjectLockClameOvertakenException()
            : base() { }

        /// <summary>
        /// This protected constructor lets serialization rebuild the exception, which matches the
        /// Serializable attribute.
        /// </summary>
        protected ObjectLockClameOvertakenException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        public ObjectLockClameOvertakenException(string message)
            : base(message) { }
        
        public ObjectLockClameOvertakenException(string message, Exception inner)
            : base(message, inner) { }

        #endregion
    }
}
