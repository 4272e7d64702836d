/*
 * Logs a user in through the remote layer with an encrypted password and stores the returned user
 * as the application's logged-in user.
 */
using System.Configuration;
using System.Security.Principal;
using System.Windows.Forms;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.ApplicationEngine;
using SyvaRex.Server.Common.Security;
using SyvaRex.Server.Data.Security.Entity;

namespace SyvaRex.Client.Presenters.Security.Authorization.Business
{
	public class LoginHandler
	{
		/// <summary>
		/// Perform a Login through a remote layer.
		/// </summary>
		/// <param name="userName">User Name</param>
		/// <param name="password">Password</param>
		/// <returns>true if login is succesfull.</returns>
		public bool Login(string userName, string password, bool IsTrustedConn)
		{
			if (IsTrustedConn)
			{
				// For a trusted connection, the current Windows account name replaces the passed
				// user name, but the password is still encrypted and sent.
				WindowsPrincipal wp = new WindowsPrincipal(WindowsIdentity.GetCurrent());
				userName = wp.Identity.Name;
			}
			// Takes the public key file path from the PublicKeyFile app setting and configures it
			// before each encryption.
			Cryptography.GetInstance().ConfigurePublicKeyProvider(ConfigurationManager.AppSettings.Get("PublicKeyFile"));
			string encyptPassword = Cryptography.GetInstance().Encrypt(password);

			SystemUsersEntity user = Remote.GetInstance().Login(userName, encyptPassword, IsTrustedConn);
			NcApplicationContext.LoggedUser = user;
			// Returns true whenever Remote.Login returns, whatever user it gave back.
			return true;
		} 
	}
}
