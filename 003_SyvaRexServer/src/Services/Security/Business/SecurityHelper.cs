#region Using 

using System;
using SyvaRex.Server.Common.Security;
using SyvaRex.Server.Data.Core.ClientSession;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Data;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Services.Security.Dao;
using SyvaRex.Server.Services.SystemRemote;
using SyvaRex.Server.Services.SystemRemote.SessionContext;
using SyvaRex.Server.WCFServices.SessionBehavior;

#endregion Using

namespace SyvaRex.Server.Services.Security.Business
{
    /// <summary>
    /// Helper Class.
    /// </summary>
    public class SecurityHelper
    {
        #region Private Constructors

        /// <summary>
        /// Private constructor; the class exposes only static members.
        /// </summary>
        private SecurityHelper()
        {
        }

        #endregion

        #region Public Methods And Operators

        /// <summary>
        /// Login Method for AXUser
        /// </summary>
        /// <param name="username">
        /// User Name
        /// </param>
        /// <param name="password">
        /// Passoword
        /// </param>
        /// <returns>
        /// LoginDTO
        /// </returns>
        /// <remarks>
        /// This method perform ne session on the server and returns it, with the LoginDTO identifying the user to the server -
        /// to be used by the user in all other consequences.
        /// 
        /// Errors:
        /// Login failed for user xxxxx -  login is not valid
        /// </remarks>
        public static LoginDTO Login(String username, String password, bool isTrustedConn)
        {
            // Each step uses the server factory when there is one, and the static singletons or
            // RequestCallContext otherwise. Both branches must be changed together.
            var serverFactory = AXServerFactory.GetInstance();
            var tempUser = serverFactory == null ? UsersDao.GetInstance().GetUsersEntity(username, password, isTrustedConn)
                            : serverFactory.CreateUserDao().GetUsersEntity(username, password, isTrustedConn);

            // An unknown user or a wrong password throws here, before any client session is saved.
            if (tempUser == null)
                throw new LoginFailedException(username);

            
            // The saved session id then feeds the log context, the request context, the session
            // registry and the encrypted token.
            var tempSessionId = serverFactory == null ? UsersDao.GetInstance().SaveClientSessionsEntity(tempUser)
                                    : serverFactory.CreateUserDao().SaveClientSessionsEntity(tempUser);

            ClientSessionContext clientSessionContext = new ClientSessionContext(tempSessionId, tempUser);

            // Set before the following steps, so their log lines carry this session id.
            LogContext.putClientSessionId(tempSessionId.ToString());
            if (serverFactory == null)
            {
                RequestCallContext.ClientSessionContext = clientSessionContext;
            }
            else
            {
                serverFactory.CreateRequestContext().ClientSessionContext = clientSessionContext;
            }
            
            // Registered before the token is returned, so the session is known by the time the
            // client uses it.
            ClientSessionManager.RegisterContext(clientSessionContext);

            // The client gets the plain id and its encrypted form together. The encryptor used
            // depends on the same factory branch.
            var sessionEncyptedId = serverFactory == null ? RequestCallContext.Cryptography.EncryptSession(tempSessionId.ToString())
                                        : Cryptography.GetInstance().EncryptSession(tempSessionId.ToString());

            var sessionDTO = new SessionDTO(tempSessionId, sessionEncyptedId);

            return new LoginDTO(tempUser, sessionDTO);
        }

        /// <summary>
        /// set the password of user carried in the parameter idSystemUser. 
        /// </summary>
        /// <param name="idSystemUser">
        /// id of the system user
        /// </param>
        /// <param name="oldEncryptedPassword">
        /// old encrypted password
        /// </param>
        /// <param name="newEncryptedPassword">
        /// new encrypted password
        /// </param>
        /// <param name="isLoggedUser">
        /// whether the user is the logged user
        /// </param>
        public static void SetPassword(bool closeSession, object idSystemUser, String oldEncryptedPassword, String newEncryptedPassword, bool isLoggedUser)
        {
            // When no user is found for idSystemUser, nothing happens and no error is raised.
            var user = (SystemUsersEntity) EntityDao.GetInstance().Load(typeof (SystemUsersEntity), idSystemUser);
            if (user != null)
            {
                var serverFactory = AXServerFactory.GetInstance();
                if (serverFactory == null)
                {
                    // Forced to true when the id matches the user logged in on this session. A
                    // caller's true is never turned back to false.
                    isLoggedUser = RequestCallContext.ClientSessionContext != null && idSystemUser.Equals(RequestCallContext.ClientSessionContext.IdLoggedUser) ? true : isLoggedUser;    
                }
                else
                {
                    isLoggedUser = serverFactory.CreateRequestContext().ClientSessionContext != null && idSystemUser.Equals(serverFactory.CreateRequestContext().ClientSessionContext.IdLoggedUser) ? true : isLoggedUser;
                }
                
                // os usuario logado esta mudando sua propria senha
                if(isLoggedUser)
                {
                    // An empty stored password skips the old-password check.
                    if(!user.Password.Equals(""))
                    {
                        // primeiro trata a que vem do cliente
                        String currentPassword = Cryptography.GetInstance().Decrypt(oldEncryptedPassword);

                        // depois trata a senha atual do usuário no banco de dados
                        String currentDBUserPassword = Cryptography.GetInstance().Decrypt(user.Password);

                        // faz a comparação, agora sim, entre as senhas ja no mesmo tipo (sem "password-alfabinary")
                        if(!currentPassword.Equals(currentDBUserPassword))
                        {
                            // A mismatch throws before anything is saved.
                            throw new ServerApplicationException("The old password is incorrect. Please, enter the correct old password if you want to change the user's password.");
                        }
                        else
                        {
                            if (serverFactory == null)
                            {
                                UsersDao.GetInstance().SetPassword(closeSession, idSystemUser, newEncryptedPassword);    
                            }
                            else
                            {
                                serverFactory.CreateUserDao().SetPassword(closeSession, idSystemUser, newEncryptedPassword);
                            }
                            
                        }
                    }
                    else
                    {
                        if (serverFactory == null)
                        {
                            UsersDao.GetInstance().SetPassword(closeSession, idSystemUser, newEncryptedPassword);        
                        }
                        else
                        {
                            serverFactory.CreateUserDao().SetPassword(closeSession, idSystemUser, newEncryptedPassword);
                        }
                        
                    }
                }
                else
                {
                    // Other users' passwords are set on the entity without checking the old
                    // password. The new value is stored exactly as passed, still encrypted.
                    user.Password = newEncryptedPassword;
                    EntityDao.GetInstance().Update(closeSession, user);    
                }
            }
        }

        #endregion
    }
}
