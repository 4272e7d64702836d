/*
 * SqlMembershipProvider subclass that lets callers decrypt stored passwords. GetInstance lazily
 * creates one shared instance, and Decrypt turns a Base64 string into the decrypted password text.
 */
using System;
using System.Reflection;
using System.Text;
using System.Web.Security;
using log4net;

namespace SyvaRex.Server.Common.Security
{
    public class NcSqlMembershipProvider : SqlMembershipProvider
    {
        #region Members

        private static NcSqlMembershipProvider _Instance;

        #endregion

        #region Methods

        public static NcSqlMembershipProvider GetInstance()
        {
            if(_Instance == null)
            {
                _Instance = new NcSqlMembershipProvider();
            }
            return _Instance;
        }

        /// <summary>
        /// Returns the base class's decryption result unchanged and makes it reachable from
        /// Decrypt.
        /// </summary>
        protected override byte[] DecryptPassword(byte[] encodedPassword)
        {
            byte[] bytes = base.DecryptPassword(encodedPassword);
            return bytes;
        }

        public string Decrypt(string pass)
        {
            // FromBase64String throws a FormatException when the text is not valid Base64.
            byte[] encodedBytes = Convert.FromBase64String(pass);
            byte[] bytes = DecryptPassword(encodedBytes);
            if(bytes != null)
            {
                // Skips the first 16 bytes of the decrypted data and reads the rest as UTF-16
                // text. When decryption returns null, the method returns null.
                return Encoding.Unicode.GetString(bytes, 16, bytes.Length - 16);
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region Logging

        private static readonly ILog _Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
