/*
 * Serializable transfer object for a session. It holds an id of any type, an encrypted string form
 * of that id and the user name, all of them DataContract members that have setters.
 */
using System;
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Security.DTO
{
    [Serializable]
    [DataContract]
    public class SessionDTO
    {
        #region Members
        private object _IdSession;
        private String _EncryptedIdSession;
        private String _Username;
        #endregion

        #region ctors

        /// <summary>
        /// Username is not taken by the constructor and stays null until it is set.
        /// </summary>
        public SessionDTO(object idSession, String encryptedIdSession)
        {
            _IdSession = idSession;
            _EncryptedIdSession = encryptedIdSession;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Session ID
        /// </summary>
        [DataMember]
        public object IdSession
        {
            get { return _IdSession; }
            set { _IdSession = value; }
        }

        /// <summary>
        /// Encrypted session ID
        /// </summary>
        [DataMember]
        public String EncryptedIdSession
        {
            get { return _EncryptedIdSession; }
            set { _EncryptedIdSession = value; }
        }

        /// <summary>
        /// Get or set the username
        /// </summary>
        [DataMember]
        public String Username
        {
            get { return _Username; }
            set { _Username = value; }
        }

        #endregion
    }
}
