using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.SystemData.Exceptions
{
    /// <summary>
    /// Exception for no create permissions
    /// </summary>
    [Serializable]
    [DataContract]
    public class CreatePermissionException : PermissionException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CreatePermissionException()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info">Serialization Information</param>
        /// <param name="context">Serialization Context</param>
        protected CreatePermissionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        public CreatePermissionException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="inner">Original exception</param>
        public CreatePermissionException(string message, Exception inner) : base(message, inner)
        {
        }

    }
}
