using SyvaRex.Server.Data.Security.DTO;
using SyvaRex.Server.Data.Security.Entity;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Services;
using SyvaRex.Server.Services.SystemRemote;
using SyvaRex.Tests.Server;
using Xunit;

namespace SyvaRex.Tests.Security
{
    /// <summary>
    /// Log in, the client session and the password, through SecurityFacade and CoreFacade as the
    /// client's FacadeRemote calls them.
    /// </summary>
    [Collection(LocalServerCollection.Name)]
    public class LoginTests
    {
        private readonly LocalServerFixture _Server;

        public LoginTests(LocalServerFixture server)
        {
            _Server = server;
        }

        [Fact]
        public void LoginOpensAClientSessionThatEachCallChecksAndLogOffCloses()
        {
            LoginDTO login = new SecurityFacade().Login(LocalServerFixture.AdminUsername,
                _Server.Encrypt(LocalServerFixture.AdminPassword), false);
            var session = (SessionDTO)login.IdSession;

            Assert.Null(SessionEnd(session.IdSession));
            Assert.Equal(LocalServerFixture.AdminUsername, new SecurityFacade().GetLoggedUser(session).Username);
            // Once the server has forgotten the session (a restart), it is restored from its row.
            ClientSessionManager.CleanContext();
            Assert.Equal(LocalServerFixture.AdminUsername, new SecurityFacade().GetLoggedUser(session).Username);

            // A session whose plain id does not match its encrypted id, or no session at all, is refused.
            var forged = new SessionDTO((int)session.IdSession + 1000, session.EncryptedIdSession);
            Assert.Throws<PermissionException>(() => new SecurityFacade().GetLoggedUser(forged));
            Assert.Throws<PermissionException>(() => new SecurityFacade().GetSystemRolesList(null));

            new CoreFacade().LogOff(session);

            Assert.NotNull(SessionEnd(session.IdSession));
        }

        [Fact]
        public void WrongPasswordAndUnknownUserAreRefused()
        {
            Assert.Throws<LoginFailedException>(() => new SecurityFacade().Login(LocalServerFixture.AdminUsername,
                _Server.Encrypt("wrong"), false));
            Assert.Throws<LoginFailedException>(() => new SecurityFacade().Login("nobody",
                _Server.Encrypt(LocalServerFixture.AdminPassword), false));
        }

        [Fact]
        public void TrustedLoginNeedsNoPassword()
        {
            LoginDTO login = new SecurityFacade().Login(LocalServerFixture.AdminUsername, string.Empty, true);

            Assert.Equal(LocalServerFixture.AdminUsername, login.SystemUserEntity.Username);
            Assert.Equal(LocalServerFixture.AdminUsername, new SecurityFacade().GetLoggedUser(login.IdSession).Username);
        }

        [Fact]
        public void SetPasswordChecksTheOldPasswordOfTheLoggedUser()
        {
            string username = SecurityTestData.NewName("pw");
            object id = SecurityTestData.CreateUser(_Server, username, false);
            object session = SecurityTestData.Login(_Server, username);

            Assert.Throws<ServerApplicationException>(() => new SecurityFacade().SetPassword(session, true, id,
                _Server.Encrypt("wrong"), _Server.Encrypt("second"), false));
            new SecurityFacade().SetPassword(session, true, id, _Server.Encrypt(SecurityTestData.Password), _Server.Encrypt("second"), false);

            Assert.Throws<LoginFailedException>(() => new SecurityFacade().Login(username, _Server.Encrypt(SecurityTestData.Password), false));
            Assert.Equal(username, new SecurityFacade().Login(username, _Server.Encrypt("second"), false).SystemUserEntity.Username);

            // An administrator sets the password of another user without knowing the old one.
            new SecurityFacade().SetPassword(_Server.Login(), true, id, _Server.Encrypt("unknown"), _Server.Encrypt("third"), false);
            Assert.Equal(username, new SecurityFacade().Login(username, _Server.Encrypt("third"), false).SystemUserEntity.Username);
        }

        private static object SessionEnd(object idSession)
        {
            return SecurityTestData.Scalar("SELECT SessionEnd FROM CLIENT_SESSIONS WHERE Id = @p0", idSession);
        }
    }
}
