/*
 * Carries the result of a login: the system user entity together with a session id typed as
 * object. Both are exposed as [DataMember] properties for data contract serialization.
 */
using System;
using System.Runtime.Serialization;
using SyvaRex.Server.Data.Security.Entity;

namespace SyvaRex.Server.Data.Security.DTO
{   
    /// <summary>
    /// KnownType lets the data contract serializer accept a SessionDTO instance in an object-typed
    /// member such as IdSession.
    /// </summary>
    [Serializable]
	[KnownType(typeof(SessionDTO))]
    [DataContract]
    public class LoginDTO
    {
		#region fields
		private SystemUsersEntity _SystemUserEntity;
		private object _IdSession;
		#endregion
		
		#region constructors
		public LoginDTO()
		{
		}

		/// <summary>
		/// Stores both arguments as given, with no null checks.
		/// </summary>
		public LoginDTO(SystemUsersEntity systemUserEntity, object idSession)
		{
			this._SystemUserEntity = systemUserEntity;
			this._IdSession = idSession;
		}		
		
		#endregion

        #region properties

        ///<summary>
        /// Gets or sets SystemUserEntity.
        /// </summary>
        [DataMember]
        public SystemUsersEntity SystemUserEntity
        {
            get { return this._SystemUserEntity; }
            set { this._SystemUserEntity = value; }
        }
        
        ///<summary>
        /// Gets or sets IdSession.
        /// </summary>
        [DataMember]
        public object IdSession
        {
            get { return this._IdSession; }
            set { this._IdSession = value; }
        }
        #endregion

        #region methods
        #endregion
    }
}
