/*
 * Command that validates one entity and keeps the resulting Notification. Process picks an
 * NHibernate session and runs Validator.ValidateObject on the entity. The result can be read
 * afterwards through Notification.
 */
using System;
using NHibernate;
using log4net;
using SyvaRex.Server.WCFServices.SessionBehavior;
using SyvaRex.Server.Common.Attributes.Validation;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Core.Validation;
using Validator = SyvaRex.Server.Data.Core.Validation.Validator;

namespace SyvaRex.Server.Services.Core.Commands
{
    [Serializable]
    public class NotificationService : IServiceProcessor
    {
        private Notification _Notification;
        private readonly IGenericBaseEntity _Entity;
        private readonly static ILog _Log = LogManager.GetLogger(typeof(NotificationService));

        public NotificationService(IGenericBaseEntity entity)
        {
            _Entity = entity;
        }

        #region IServiceProcessor Members

        public void Process()
        {
            AXServerFactory factory = AXServerFactory.GetInstance();

            // When there is no AXServerFactory instance, the session bound to the current call is
            // used; otherwise a new request context is created and its current session is taken.
            ISession sess = factory == null ? RequestCallContext.Session : factory.CreateRequestContext().CurrentSession;
            try
            {
                // Any validation exception is logged and rethrown with its original stack, and
                // _Notification then keeps its earlier value, which is null on a first call.
                _Notification = Validator.ValidateObject(sess, _Entity);
            }
            catch (Exception e)
            {
                _Log.Error(e);
                throw;
            }
        }

        public Notification Notification
        {
            get { return _Notification; }
        }

        #endregion
    }
}
