/*
 * Service command that changes a user's password. The constructor stores the user id, the old and
 * new passwords in encrypted form and whether that user is the one logged in. Process hands all of
 * them to SecurityHelper.SetPassword in a single call.
 */
using System.Diagnostics.CodeAnalysis;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Services.Security.Business;

namespace SyvaRex.Server.Services.Security.Commands
{
    public class SetPasswordService : IServiceProcessor
    {
        #region Members
        
        ///<summary>
        ///</summary>
        private readonly object _IdUser;
        ///<summary>
        ///</summary>
        private readonly string _OldEncryptedPassword;
        private readonly string _NewEncryptedPassword;
        private readonly bool _isLoggedUser;

        #endregion

        #region ctors

        ///<summary>
        ///</summary>
        ///<param name="idUser"></param>
        ///<param name="oldEncryptedPassword"></param>
        ///<param name="newEncryptedPassword"></param>
        ///<param name="isLoggedUser"></param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        public SetPasswordService(object idUser, string oldEncryptedPassword, string newEncryptedPassword, bool isLoggedUser)
        {
            _IdUser = idUser;
            _OldEncryptedPassword = oldEncryptedPassword;
            _NewEncryptedPassword = newEncryptedPassword;
            _isLoggedUser = isLoggedUser;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sets the user's password
        /// </summary>
        public void Process()
        {
            // The first argument is always true here. The stored values follow unchanged in
            // constructor order, and any exception from SecurityHelper reaches the caller because
            // nothing here catches it.
            SecurityHelper.SetPassword(true, _IdUser,_OldEncryptedPassword, _NewEncryptedPassword, _isLoggedUser);
        }
        #endregion
    }
}
