/*
 * A serializable summary of one mailbox message that carries its metadata but no raw bytes. Fill
 * copies every field from a full message record, so a summary can be built from any
 * IMailboxMessageRecord.
 */
using System;

namespace ECommunication.Mailboxes
{
    /// <summary>
    /// Prehledovy zaznam zpravy (bez obsahu).
    /// </summary>
    [Serializable]
    public class MailboxMessageInfoRecordObj : IMailboxMessageInfoRecord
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

        /// <summary>
        /// Overwrites all fifteen properties from the record. The source's RawBytes is not read,
        /// since this type has no field to hold it.
        /// </summary>
        public void Fill(IMailboxMessageRecord record)
        {
            // The null check runs before any assignment, so a rejected call leaves this object
            // unchanged.
            if (record == null)
                throw new ArgumentNullException("record");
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
        }
    }
}
