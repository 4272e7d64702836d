/*
 * Adds no state or behaviour of its own: each of its four constructors forwards its arguments to
 * ServerApplicationException, and the protected SerializationInfo one is the form that
 * deserialization of a [Serializable] exception calls.
 */
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.SystemData.Exceptions
{
    [Serializable]
    [DataContract]
    public class MaxNumberOfRecordsExceededException : ServerApplicationException
    {
        public MaxNumberOfRecordsExceededException() : base()
        { }

        protected MaxNumberOfRecordsExceededException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public MaxNumberOfRecordsExceededException(string message)
			: base(message)
        { }

        public MaxNumberOfRecordsExceededException(string message, Exception inner)
			: base(message, inner)
        { }

    }
}
