/*
 * A serializable full mailbox message record, including RawBytes. It can copy another record, take
 * its mailbox fields from a mailbox record, and test itself against a message filter.
 * ConditionIsSatisfied checks the filter's criteria in turn and returns false at the first
 * mismatch, so a message passes only when every criterion that is set holds.
 */
using System;

namespace ECommunication.Mailboxes
{
    /// <summary>
    /// Zprava schranky (zaznam persistoru zprav); ConditionIsSatisfied vyhodnoti filtr zprav.
    /// </summary>
    [Serializable]
    public class MailboxMessageRecordObj : IMailboxMessageRecord
    {
        public string UniqueID { get; set; }
        public DateTime Created { get; set; }
        public string Creator { get; set; }
        public string MessageID { get; set; }
        public string MailboxID { get; set; }
        public string MailboxName { get; set; }
        public string HICCode { get; set; }
        public string SubmissionID { get; set; }
        public DateTime Delivered { get; set; }
        public string Text { get; set; }
        public string Notice { get; set; }
        public bool HasAttachments { get; set; }
        public bool IsNew { get; set; }
        public bool IsRead { get; set; }
        public bool IsDeleted { get; set; }
        public byte[] RawBytes { get; set; }

        /// <summary>
        /// Copies only the mailbox ID, name and code; the mailbox's UniqueID and Description are
        /// not stored on the message.
        /// </summary>
        public void SetMailbox(IMailboxRecord mailbox)
        {
            if (mailbox == null)
                throw new ArgumentNullException("mailbox");
            MailboxID = mailbox.MailboxID;
            MailboxName = mailbox.Name;
            HICCode = mailbox.HICCode;
        }

        /// <summary>
        /// Zkopiruje vsechny vlastnosti z jineho zaznamu (napr. nacteneho z persistoru).
        /// </summary>
        public void Fill(IMailboxMessageRecord record)
        {
            UniqueID = record.UniqueID;
            Created = record.Created;
            Creator = record.Creator;
            MessageID = record.MessageID;
            MailboxID = record.MailboxID;
            MailboxName = record.MailboxName;
            HICCode = record.HICCode;
            SubmissionID = record.SubmissionID;
            Delivered = record.Delivered;
            Text = record.Text;
            Notice = record.Notice;
            HasAttachments = record.HasAttachments;
            IsNew = record.IsNew;
            IsRead = record.IsRead;
            IsDeleted = record.IsDeleted;
            // RawBytes is assigned by reference, so both records share one array and a change to
            // its bytes shows in both.
            RawBytes = record.RawBytes;
        }

        /// <summary>
        /// Null filtr vyhovuje vzdy; prazdne polozky filtru se neuplatni. Smazane zpravy jen s IncludeDeleted.
        /// </summary>
        public bool ConditionIsSatisfied(IMailboxMessageFilter filter)
        {
            if (filter == null)
                return true;
            // Deleted messages are dropped unless the filter includes them; messages that are not
            // deleted pass this step either way.
            if (!filter.IncludeDeleted && IsDeleted)
                return false;
            // Null or empty string criteria are skipped, and set ones must match exactly,
            // case-sensitively.
            if (!string.IsNullOrEmpty(filter.UniqueID) && filter.UniqueID != UniqueID)
                return false;
            if (!string.IsNullOrEmpty(filter.SubmissionID) && filter.SubmissionID != SubmissionID)
                return false;
            if (!string.IsNullOrEmpty(filter.MessageID) && filter.MessageID != MessageID)
                return false;
            // The year is compared as text after trimming, so a padded four-digit year matches
            // Delivered.Year.ToString(), but a two-digit year never does.
            if (!string.IsNullOrEmpty(filter.Year) && filter.Year.Trim() != Delivered.Year.ToString())
                return false;
            // Any Attachments value other than WithAttachment or WithoutAttachment sets no
            // condition, and Read and New below work the same way. && binds tighter than ||, so
            // each line is two independent rejections.
            if (filter.Attachments == AttachmentFilteringEnum.WithAttachment && !HasAttachments
                || filter.Attachments == AttachmentFilteringEnum.WithoutAttachment && HasAttachments)
                return false;
            if (filter.Read == ReadFilteringEnum.Read && !IsRead || filter.Read == ReadFilteringEnum.Unread && IsRead)
                return false;
            if (filter.New == NewFilteringEnum.NewOnly && !IsNew || filter.New == NewFilteringEnum.OldOnly && IsNew)
                return false;
            // Mailbox entries are ORed, and an empty MailboxID or HICCode inside an entry acts as
            // a wildcard. E.g. entries {HICCode "111"} and {MailboxID "A"} accept any message from
            // mailbox A, and also any message with code 111.
            if (filter.MailboxFilters != null && filter.MailboxFilters.Length > 0)
                return Array.Exists(filter.MailboxFilters, m =>
                    (string.IsNullOrEmpty(m.MailboxID) || m.MailboxID == MailboxID)
                    && (string.IsNullOrEmpty(m.HICCode) || m.HICCode == HICCode));
            // No mailbox entries means no mailbox restriction.
            return true;
        }
    }
}
