/*
 * Query criteria for IMailboxMessagePersistor loads. It holds identity strings, per-mailbox
 * filters, a year, three-way attachment, read and new choices, and whether deleted messages are
 * included.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
	[ComVisible(true)]
	[Guid("53CAC211-8C94-4BF4-B8A4-B08436790958")]
	public interface IMailboxMessageFilter
	{
		string UniqueID { get; set; }
		string SubmissionID { get; set; }
		string MessageID { get; set; }
        IMailboxFilter[] MailboxFilters { get; set; }

		string Year { get; set; }
        AttachmentFilteringEnum Attachments { get; set; }
        ReadFilteringEnum Read { get; set; }
        NewFilteringEnum New { get; set; }
        bool IncludeDeleted { get; set; }
	}
}
