using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
	/// <summary>
	/// Selects mailboxes by ID and insurer code.
	/// </summary>
	[ComVisible(true)]
	[Guid("6AD5C1B0-DEC3-4FAB-9EF6-065F7E0940AA")]
	public interface IMailboxFilter
	{
		string MailboxID { get; set; }
		string HICCode { get; set; }
        /// <summary>
        /// Indicates whether the filtering results shall also include mailbox objects that does not have any message yet.
        /// </summary>
		bool IncludeEmptyMailboxes { get; set; }
	}
}
