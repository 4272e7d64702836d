using SyvaRex.Server.Data.Security.Entity;
namespace SyvaRex.Server.Data.Core.Dao
{
	/// <summary>
	/// User lookup, session registration and password storage.
	/// </summary>
	public interface IUserDao
    {
        /// <summary>
        /// Gets the logged user.
        /// </summary>
        /// <returns></returns>
        SystemUsersEntity GetLoggedUser();
        /// <summary>
        /// The isTrustedConn flag travels with the credentials, so a single lookup serves both
        /// kinds of connection.
        /// </summary>
        SystemUsersEntity GetUsersEntity(string username, string password, bool isTrustedConn);
        /// <summary>
        /// Saves the client sessions entity.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns></returns>
        object SaveClientSessionsEntity(SystemUsersEntity user);
        /// <summary>
        /// Sets the password.
        /// </summary>
        /// <param name="closeSession">if set to <c>true</c> [close session].</param>
        /// <param name="idSystemUser">The id system user.</param>
        /// <param name="password">The password.</param>
        void SetPassword(bool closeSession, object idSystemUser, string password);
    }
}
