/*
 * Defines two serializable exception types, one for an unknown permission and one for a failed
 * login. Each has the four usual exception constructors, and each constructor passes its arguments
 * straight to the base class.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Data.Core.Request;

namespace SyvaRex.Server.Data.SystemData.Exceptions
{
	/// <summary>
	/// The user is not allowed to perfom a defined activity.
	/// </summary>
	[SerializableAttribute]
    [DataContract]
    public class UnknownPermissionException : PermissionException
	{
		#region Constructor

		public UnknownPermissionException()
		{
		}

        protected UnknownPermissionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
		}

		public UnknownPermissionException(string message)
		   : base(message)
		{
		}

		public UnknownPermissionException(string message, Exception inner)
			: base(message, inner)
		{
		}

		#endregion
	}

	/// <summary>
	/// Login Exception
	/// </summary>
	[SerializableAttribute]
    [DataContract]
    public class LoginFailedException : ServerApplicationException
	{
		#region Constructor

		public LoginFailedException()
		{
		}

		/// <summary>
		/// This serialization constructor is public, unlike the protected one on the permission
		/// exception, so code outside the class hierarchy can also rebuild the exception from
		/// SerializationInfo.
		/// </summary>
		public LoginFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
		}

		public LoginFailedException(string message)
		   : base(message)
		{
		}

		public LoginFailedException(string message, Exception inner)
			: base(message, inner)
		{
		}

		#endregion
	}
}
