/*
 * Holds the identity of one client session: an opaque session id and the logged-in
 * SystemUsersEntity. It is marked Serializable and derives from MarshalByRefObject, so it can
 * cross remoting boundaries.
 */
using System;
using SyvaRex.Server.Data.Security.Entity;

namespace SyvaRex.Server.Data.Core.ClientSession
{
    [Serializable]
    public class ClientSessionContext : MarshalByRefObject, IClientSessionContext
    {
        private Object _IdClientSession;
        private SystemUsersEntity _LoggedUser;

        #region Constructor
        /// <summary>
        /// The parameterless constructor leaves both the session id and the user null.
        /// </summary>
        public ClientSessionContext()
        {
        }
        public ClientSessionContext(Object mSessionId, SystemUsersEntity user)
        {
            _IdClientSession = mSessionId;
            _LoggedUser = user;
        }
        #endregion

        #region Properties
        public Object IdClientSession
        {
            get { return _IdClientSession; }
            set { _IdClientSession = value; }
        }
        /// <summary>
        /// Reads the user's Id directly, so a user must be set first through the constructor or
        /// Loggeduser.
        /// </summary>
        public Object IdLoggedUser
        {
            get { return _LoggedUser.Id; }
        }

        public SystemUsersEntity Loggeduser
        {
            get { return _LoggedUser; }
            set { _LoggedUser = value; }
        }
        #endregion
    }
}
