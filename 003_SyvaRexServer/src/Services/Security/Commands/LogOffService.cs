/*
 * Logs off a client session: Process passes the session's IdSession to
 * UsersDao.UpdateClientSession. The constructor's as-cast turns anything that is not a SessionDTO
 * into null, and Process then does nothing.
 */
using System;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.Security.Dao;
using SyvaRex.Server.Data.Security.DTO;

namespace SyvaRex.Server.Services.Security.Commands
{
    [Serializable]
    public class LogOffService : IServiceProcessor
    {
         readonly SessionDTO _session;

        public LogOffService(object session)
        {
            _session = session as SessionDTO;
        }

        public void Process()
        {
            if (_session != null)
	        {
                UsersDao.GetInstance().UpdateClientSession((int)_session.IdSession);  
	        }           
        }
    }
}
