/*
 * Serializable data-contract exception derived from ServerApplicationException that can carry a
 * string key alongside its message.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using SyvaRex.Server.Data.SystemData.Exceptions;

namespace SyvaRex.Server.Common.Core.Exceptions {

  [Serializable]
  [DataContract]
  public class BusinessException : ServerApplicationException {

    private String _Key;

    public BusinessException() : base() { }

    /// <summary>
    /// Only this constructor sets Key; the others leave it null unless it is assigned through the
    /// property.
    /// </summary>
    public BusinessException(string key, string message) : base(message) {
      _Key = key;
    }

    /// <summary>
    /// Deserialization constructor that only forwards to the base; it does not restore Key.
    /// </summary>
    protected BusinessException( SerializationInfo info, StreamingContext context ) : base( info, context ) {  }

    public BusinessException( String message ) : base( message ) { }

    public BusinessException( String message, Exception inner ) 
      : base( message, inner ) { }

     public string Key {
       get { return _Key; }
       set { _Key = value; }
     }

  }
}
