/*
 * Holds the four strings that describe one mailbox task: a mailbox ID, a server URL, a client
 * certificate URL and that certificate's password. The constructor sets them, and each property
 * reads or replaces its own backing field.
 */
namespace ECommunication.UI.PortalZP.Mailboxes
{
	/// <summary>
	/// Helper class for defining mailbox task.
	/// </summary>
	internal class MailboxTask
	{
		/// <summary>
		/// No argument is checked, so any value may be null or empty; MailboxTaskComponent passes
		/// null for the password.
		/// </summary>
		public MailboxTask(string mailboxID, string serverUrl, string clientCrtUrl, string clientCrtPwd)
		{
			MailboxID = mailboxID;
			ServerUrl = serverUrl;
			ClientCrtUrl = clientCrtUrl;
			ClientCrtPwd = clientCrtPwd;
		}

		private string _mailboxID;
		public string MailboxID
		{
			get { return _mailboxID; }
			set { _mailboxID = value; }
		}

		private string _serverUrl;
		public string ServerUrl
		{
			get { return _serverUrl; }
			set { _serverUrl = value; }
		}

		private string _clientCrtUrl;
		public string ClientCrtUrl
		{
			get { return _clientCrtUrl; }
			set { _clientCrtUrl = value; }
		}

		private string _clientCrtPwd;
		public string ClientCrtPwd
		{
			get { return _clientCrtPwd; }
			set { _clientCrtPwd = value; }
		}

	}
}
