namespace SyvaRex.Client.Common.Utils.Email
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Sends a message through the default mail client of Windows with Simple MAPI
	/// (mapi32.dll): the client opens its compose window with the recipients, subject and body
	/// filled in, and the user sends it. Where there is no mapi32.dll, as on Linux, the call
	/// fails with DllNotFoundException and no mail client opens.
	/// </summary>
	public class Mapi
	{
		private const int MapiLogonUi = 0x00000001;
		private const int MapiDialog = 0x00000008;
		private const int MapiTo = 1;
		private const int SuccessSuccess = 0;
		private const int MapiUserAbort = 1;

		private readonly List<string> _RecipientsTo = new List<string>();

		public void AddRecipientTo(string email)
		{
			_RecipientsTo.Add(email);
		}

		/// <summary>
		/// Opens the compose window of the default mail client. Returns false when the user
		/// cancels; any other failure of the client throws.
		/// </summary>
		public bool SendMailPopup(string subject, string body)
		{
			int recipientSize = Marshal.SizeOf(typeof(MapiRecipDesc));
			IntPtr recipients = Marshal.AllocHGlobal(recipientSize * _RecipientsTo.Count);
			try
			{
				for (int i = 0; i < _RecipientsTo.Count; i++)
				{
					MapiRecipDesc recipient = new MapiRecipDesc();
					recipient.recipClass = MapiTo;
					recipient.name = _RecipientsTo[i];
					recipient.address = "SMTP:" + _RecipientsTo[i];
					Marshal.StructureToPtr(recipient, new IntPtr(recipients.ToInt64() + i * recipientSize), false);
				}

				MapiMessage message = new MapiMessage();
				message.subject = subject;
				message.noteText = body;
				message.recipCount = _RecipientsTo.Count;
				message.recips = recipients;

				int result = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MapiLogonUi | MapiDialog, 0);
				if (result == MapiUserAbort)
				{
					return false;
				}
				if (result != SuccessSuccess)
				{
					throw new InvalidOperationException("The default mail client could not send the message (MAPI error " + result + ").");
				}
				return true;
			}
			finally
			{
				for (int i = 0; i < _RecipientsTo.Count; i++)
				{
					Marshal.DestroyStructure(new IntPtr(recipients.ToInt64() + i * recipientSize), typeof(MapiRecipDesc));
				}
				Marshal.FreeHGlobal(recipients);
			}
		}

		[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
		private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiMessage
		{
			public int reserved;
			public string subject;
			public string noteText;
			public string messageType;
			public string dateReceived;
			public string conversationID;
			public int flags;
			public IntPtr originator;
			public int recipCount;
			public IntPtr recips;
			public int fileCount;
			public IntPtr files;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiRecipDesc
		{
			public int reserved;
			public int recipClass;
			public string name;
			public string address;
			public int eIDSize;
			public IntPtr entryID;
		}
	}
}
