/*
 * Entities validate themselves against an open NHibernate session and add results to the given
 * Notification.
 */
using NHibernate;

using SyvaRex.Server.Common.Attributes.Validation;

namespace SyvaRex.Server.Data.Core.Validation
{
    /// <summary>
    /// IValidated interface
    /// </summary>
    public interface IValidated
    {
        void Validate(ISession session, Notification notification);
    }
}
