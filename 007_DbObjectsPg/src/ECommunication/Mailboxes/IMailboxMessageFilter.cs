using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
	/// <summary>
	/// Represents the filter used to obtain the mailbox message records.
	/// </summary>
    [ComVisible(true), Guid("53CAC211-8C94-4BF4-B8A4-B08436790958")]
    public interface IMailboxMessageFilter
    {
        /// <summary>
        /// Filter messages by unique identifier.
        /// </summary>
        String UniqueID { get; set; }

        /// <summary>
        /// Filter by submission identifier.
        /// </summary>
        String SubmissionID { get; set; }

        /// <summary>
        /// Filter by message identifier.
        /// </summary>
        String MessageID { get; set; }

        /// <summary>
        /// Filter by mailbox identifiers.
        /// </summary>
        IMailboxFilter[] MailboxFilters { get; set; }

        /// <summary>
        /// Filter by year.
        /// </summary>
        String Year {get;set;}

        /// <summary>
        /// Filter messages by having attached files or not.
        /// </summary>
        AttachmentFilteringEnum Attachments { get; set; }

        /// <summary>
        /// Filter messages by reading them.
        /// </summary>
        ReadFilteringEnum Read { get; set; }

        /// <summary>
        /// Filter messages by recency.
        /// </summary>
        NewFilteringEnum New { get; set; }

        /// <summary>
        /// Includes deleted messages.
        /// </summary>
        bool IncludeDeleted { get; set; }
    }
}
