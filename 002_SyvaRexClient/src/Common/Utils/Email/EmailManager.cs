/*
 * Sends error reports by email in one of two ways. SentErrorEmailViaSmtp builds a UTF-8 HTML
 * message between the EmailFrom and EmailTo app settings and sends it through the SmtpServer host,
 * signing in with the process's default network credentials. SendEmailViaDefaultEmailClient passes
 * a fixed subject and the message to Mapi.SendMailPopup, addressed to EmailTo. Failures inside
 * either try block are logged at Info level with their whole inner-exception chain and are not
 * rethrown.
 */
namespace SyvaRex.Client.Common.Utils.Email
{
	using System;
	using System.Configuration;
	using System.Net;
	using System.Net.Mail;
	using System.Text;

	using log4net;

	public class EmailManager
	{
		public const string EmailTo = "EmailTo";
		private const string EmailFrom = "EmailFrom";
		private const string SmtpServer = "SmtpServer";

		public static void SentErrorEmailViaSmtp(string subject, string bodyToSend)
		{
			var to = ConfigurationManager.AppSettings.Get(EmailTo);
			var from = ConfigurationManager.AppSettings.Get(EmailFrom);

			// The addresses are built outside the try, so a missing or malformed EmailFrom or
			// EmailTo setting throws to the caller instead of being logged.
			var fromAddress = new MailAddress(from);
			var toAddress = new MailAddress(to);

			var mailMessage = new MailMessage(fromAddress, toAddress);
			mailMessage.From = fromAddress;
			mailMessage.Subject = subject;
			mailMessage.Body = bodyToSend;
			mailMessage.IsBodyHtml = true;
			mailMessage.BodyEncoding = Encoding.UTF8;

			try
			{
				// DefaultNetworkCredentials signs in to the SMTP server as the account the process
				// runs under.
				var smtpClient = new SmtpClient(ConfigurationManager.AppSettings.Get(SmtpServer))
									{Credentials = CredentialCache.DefaultNetworkCredentials};
				smtpClient.Send(mailMessage);
			}
			catch (Exception e)
			{
				// Exception e wrapping I1, which wraps I2, logs four entries: I1's stack trace, e,
				// then one "following InnerException" line each for I1 and I2.
				if (e.InnerException != null)
				{
					_Log.Info(e.InnerException.StackTrace);
				}
				_Log.Info(e);

				var exception = e;
				while (exception.InnerException != null)
				{
					_Log.Info("The following InnerException reported: " + exception.InnerException);
					exception = exception.InnerException;
				}
			}
		}

		public static void SendEmailViaDefaultEmailClient(string message)
		{
			try
			{
				var mapi = new Mapi();
				mapi.AddRecipientTo(ConfigurationManager.AppSettings.Get(EmailTo));
				mapi.SendMailPopup("SyvaRex System Error Report", message);
			}
			catch (Exception e)
			{
				// Same logging as the SMTP path: the first inner stack trace, the exception
				// itself, then each nested inner exception in turn.
				if (e.InnerException != null)
				{
					_Log.Info(e.InnerException.StackTrace);
				}
				_Log.Info(e);

				var exception = e;
				while (exception.InnerException != null)
				{
					_Log.Info("The following InnerException reported: " + exception.InnerException);
					exception = exception.InnerException;
				}
			}
		}

		#region Logging

		private static readonly ILog _Log = LogManager.GetLogger(typeof (EmailManager));

		#endregion
	}
}
