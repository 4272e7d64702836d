using System;
using SyvaRex.Server.Data.Core.Request;
using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Services.Security.Business;

namespace SyvaRex.Server.Services.Security.Commands
{
    /// <summary>
    /// Logs a user in and opens a client session. This is a plain IServiceProcessor: nobody is
    /// logged in yet, so no permission or lock checks are attached to it.
    /// </summary>
    [Serializable]
    public class LoginUserService : IServiceProcessor
    {
        private readonly string _Username;
        private readonly string _Password;
        private readonly bool _IsTrustedConnection;
        private LoginDTO _LoginDto;

        public LoginUserService(string username, string password, bool isTrustedConnection)
        {
            _Username = username;
            _Password = password;
            _IsTrustedConnection = isTrustedConnection;
        }

        /// <summary>
        /// Throws LoginFailedException when the user name and password do not match a user.
        /// </summary>
        public void Process()
        {
            _LoginDto = SecurityHelper.Login(_Username, _Password, _IsTrustedConnection);
        }

        /// <summary>
        /// The logged user and the client session; null until Process has run.
        /// </summary>
        public LoginDTO LoginDto
        {
            get { return _LoginDto; }
        }
    }
}
