using System;
using System.Net.Mail;
using System.Configuration;
using System.Net;
using System.Text;
using log4net;

namespace SyvaRex.Server.Common.Core.Utils
{
	/// <summary>
	/// Deprecated, application level logic
	/// used fro sending email
	/// </summary>
	public class EmailManager
	{
		protected static readonly ILog _Log = LogManager.GetLogger(typeof(EmailManager));

		private const string EmailTo = "EmailTo";
		private const string SmtpServer = "SmtpServer";

		/// <summary>
		/// The recipient always comes from the EmailTo app setting. The sender falls back to the
		/// EmailFrom setting when from is null or empty.
		/// </summary>
		public static void SentEmail(string from, string subject, string bodyToSend )
		{
			string emailTo = ConfigurationManager.AppSettings.Get(EmailTo);
			string emailFrom = (string.IsNullOrEmpty(from)) ? ConfigurationManager.AppSettings.Get("EmailFrom") : from;

			//Create the MailMessage object, and fill in the details.
			MailAddress addrFrom = new MailAddress(emailFrom);
			// A missing or malformed address throws here. This is outside the try, so the caller
			// sees that exception.
			MailAddress addrTo = new MailAddress(emailTo);
			MailMessage eMailMessage = new MailMessage(addrFrom, addrTo);
			eMailMessage.From = addrFrom;
			//Subject of the mail
			eMailMessage.Subject = subject;
			//Render the HTML into the body of the message.
			eMailMessage.Body = bodyToSend;

			eMailMessage.IsBodyHtml = true;
			eMailMessage.BodyEncoding = Encoding.UTF8;

			//Create the SmtpClient object, and specify the SMTP server.
			try
			{
				// Send failures are only logged at Info level and never rethrown, so the caller
				// cannot tell that a mail was not sent.
				SmtpClient eMailClient = new SmtpClient(
					ConfigurationManager.AppSettings.Get(SmtpServer));

				//Bidragsyderne bruger Windows Integrated Security
				// det gjor vi ogsaa
				eMailClient.Credentials = CredentialCache.DefaultNetworkCredentials;
				//Send the mail.
				eMailClient.Send(eMailMessage);

			}
			catch(Exception ex)
			{

				if( ex.InnerException != null )
				{
					_Log.Info(ex.InnerException.StackTrace);
				}
				_Log.Info(ex.Message + " " + ex.StackTrace);

				// Walks the whole InnerException chain so every nested cause is logged.
				while( ex.InnerException != null)
				{
					_Log.Info( "The following InnerException reported: " + ex.InnerException);
					ex = ex.InnerException;
				}
			}
		}
	} //class
}
