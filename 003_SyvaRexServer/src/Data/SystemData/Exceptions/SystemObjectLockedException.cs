/*
 * Permission exception for a locked system object. It adds no members, and each constructor passes
 * its arguments straight to PermissionException.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Common.Core.Localization;

namespace SyvaRex.Server.Data.SystemData.Exceptions
{
  /// <summary>
  /// Represents Exception thrown when system object is locked.
  /// </summary>
  [Serializable]
  [DataContract]
  public class SystemObjectLockedException : PermissionException
  {
    public SystemObjectLockedException()
      : base()
    { }

    /// <summary>
    /// Serialization constructor, used when a [Serializable] exception is rebuilt from
    /// SerializationInfo.
    /// </summary>
    protected SystemObjectLockedException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    { }

    public SystemObjectLockedException(string message)
      : base(message)
    { }

    public SystemObjectLockedException(string message, Exception inner)
      : base(message, inner)
    { }
  }
}
