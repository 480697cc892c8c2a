/*
 * Summary of a mailbox message, the kind LoadMessageInfos returns. Only IsNew, IsRead and
 * IsDeleted have setters, so status changes can go back through SaveMessageInfos. It has no
 * RawBytes member.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
    /// <summary>
    /// Represents info of mailbox message record.
    /// </summary>
    [ComVisible(true)]
    [Guid("193FDFCC-EB9A-4230-BD25-A921A6B81092")]
    public interface IMailboxMessageInfoRecord
    {
        string UniqueID { get; }
        DateTime Created { get; }
        string Creator { get; }
        string MessageID { get; }
        string MailboxID { get; }
        string MailboxName { get; }
        string HICCode { get; }
        string SubmissionID { get; }
        DateTime Delivered { get; }
        string Text { get; }
        string Notice { get; }
        bool HasAttachments { get; }
        bool IsNew { get; set; }
        bool IsRead { get; set; }
        bool IsDeleted { get; set; }
    }
}
