/*
 * Editable mailbox message record that carries the message's raw bytes, loaded and saved through
 * IMailboxMessagePersistor. Most fields have setters, unlike IMailboxMessageInfoRecord, but
 * UniqueID, Created and MailboxName stay get-only.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
    [ComVisible(true)]
    [Guid("678E1A7B-FD3E-49CC-9453-2ED94E9E019B")]
    public interface IMailboxMessageRecord
    {
        string UniqueID { get; }
        DateTime Created { get; }
        string Creator { get; set; }
        string MessageID { get; set; }
        string MailboxID { get; set; }
        string MailboxName { get; }
        string HICCode { get; set; }
        string SubmissionID { get; set; }
        DateTime Delivered { get; set; }
        string Text { get; set; }
        string Notice { get; set; }
        bool HasAttachments { get; set; }
        bool IsNew { get; set; }
        bool IsRead { get; set; }
        bool IsDeleted { get; set; }
        byte[] RawBytes { get; set; }

        /// <summary>
        /// Takes a whole IMailboxRecord, while MailboxID is also settable on its own.
        /// </summary>
        void SetMailbox(IMailboxRecord mailbox);
    }
}
