using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.SystemData.Exceptions
{
    /// <summary>
    /// Exception for no write permissions
    /// </summary>
    [Serializable]
    [DataContract]
    public class WritePermissionException : PermissionException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WritePermissionException()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">Serialization Information</param>
        /// <param name="context">Serialization Context</param>
        protected WritePermissionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        public WritePermissionException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="inner">Original exception</param>
        public WritePermissionException(string message, Exception inner) : base(message, inner)
        {
        }

    }
}
