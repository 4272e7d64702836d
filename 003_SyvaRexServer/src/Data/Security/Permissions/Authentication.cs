/*
 * Holds a username and password pair, set at construction and changeable through public
 * properties.
 */
using System.Security.Principal;

namespace SyvaRex.Server.Data.Security.Permissions {
	public class Authentication  {

		public Authentication(string username, string password) {
      Username = username; 
      Password = password;
		}

     public string Username { set; get; }
     public string Password { set; get; }

	}

}
