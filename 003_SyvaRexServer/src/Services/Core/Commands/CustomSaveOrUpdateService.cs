/*
 * Runs a save or update class chosen by the caller, through reflection. Process creates an
 * instance of the given type, passing the current session to its constructor. It then invokes the
 * instance's Update method for Edit or its Save method for Add, with the stored parameters. Only
 * Add stores a result; Result stays null after Edit, before Process runs, or when no type is
 * given.
 */
using System;
using System.Reflection;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.SystemRemote;
using SessionContext = SyvaRex.Server.Services.SystemRemote.SessionContext;

namespace SyvaRex.Server.Services.Core.Commands
{
    public class CustomSaveOrUpdateService : IServiceProcessor
    {
        private readonly System.Type _SaveOrUpdateClassType;
        private readonly CustomSaveOrUpdateServiceAction _Action;
        private IGenericBaseEntity _Result;
        /// <summary>
        /// Passed as the invoked method's argument array, so their count and types have to match
        /// Update or Save.
        /// </summary>
        private readonly object[] _Parameters;

        public CustomSaveOrUpdateService(CustomSaveOrUpdateServiceAction action, System.Type saveOrUpdateClassType, object[] parameters)
        {
            _SaveOrUpdateClassType = saveOrUpdateClassType;
            _Action = action;
            _Parameters = parameters;
        }

        public void Process()
        {
            // Actions other than Edit and Add do nothing.
            if (_Action.Equals(CustomSaveOrUpdateServiceAction.Edit))
            {
                if (_SaveOrUpdateClassType != null)
                {
                    // GetMethod looks the method up by name alone, so the type needs a single
                    // public Update and a constructor that takes the session.
                    MethodInfo method = _SaveOrUpdateClassType.GetMethod("Update");
                    object instance = Activator.CreateInstance(_SaveOrUpdateClassType, new object[] { SessionContext.SessionProvider.GetSession() });
                    method.Invoke(instance, _Parameters);
                }
            }
            else if (_Action.Equals(CustomSaveOrUpdateServiceAction.Add))
            {
                if (_SaveOrUpdateClassType != null)
                {
                    MethodInfo method = _SaveOrUpdateClassType.GetMethod("Save");
                    object instance = Activator.CreateInstance(_SaveOrUpdateClassType, new object[] { SessionContext.SessionProvider.GetSession() });
                    // Save's return value is cast to IGenericBaseEntity, so Save has to return
                    // one, or null.
                    _Result = (IGenericBaseEntity)method.Invoke(instance, _Parameters);
                }
            }
        }

        public IGenericBaseEntity Result
        {
            get { return _Result; }
        }
    }
}
