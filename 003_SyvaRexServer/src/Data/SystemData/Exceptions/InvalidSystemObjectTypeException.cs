/*
 * Serializable exception derived from PermissionException that adds no data; each constructor,
 * including the protected deserialization one, only forwards to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.SystemData.Exceptions{

  [Serializable]
  [DataContract]
  public class InvalidSystemObjectTypeException : PermissionException {

  public InvalidSystemObjectTypeException() : base() { }
	
  protected InvalidSystemObjectTypeException( SerializationInfo info, StreamingContext context ) : base( info, context ) {  }

  public InvalidSystemObjectTypeException( String message ) : base( message ) { }

  public InvalidSystemObjectTypeException( String message, Exception inner ) : base( message, inner ) { }

  }
}
