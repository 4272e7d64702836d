/*
 * Defines a serializable client exception that adds nothing to ApplicationException; its three
 * constructors forward the message and inner exception to the base.
 */
using System;

namespace SyvaRex.Client.Common.Presentation.Exceptions
{
    [Serializable]
    public class ClientApplicationException : ApplicationException
    {
    	public ClientApplicationException() {}
    	public ClientApplicationException( string message ) : base( message ) {}
    	public ClientApplicationException( string message, Exception inner )
    		: base( message, inner ) {}
    }
}
