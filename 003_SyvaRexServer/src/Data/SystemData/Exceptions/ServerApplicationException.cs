/*
 * Root of the server's exception types, derived from System.ApplicationException. Its four
 * constructors follow the standard exception pattern and forward to the base.
 */
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.SystemData.Exceptions
{
    [Serializable]
    [DataContract]
    public class ServerApplicationException : System.ApplicationException
    {
        public ServerApplicationException()
        { }

        /// <summary>
        /// Needed so that a [Serializable] exception can be rebuilt when it is deserialized.
        /// </summary>
        protected ServerApplicationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public ServerApplicationException(string message)
            : base(message)
        {
        }

        public ServerApplicationException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
