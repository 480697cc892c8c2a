/*
 * Holds the criteria for selecting mailbox messages, which
 * MailboxMessageRecordObj.ConditionIsSatisfied applies to one record at a time. Validate rejects
 * enum values outside their declared members. GetFilterOnSubmissionID builds a filter that sets
 * only the submission ID.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.Mailboxes
{
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class MailboxMessageFilterObj : IMailboxMessageFilter
    {
        public string UniqueID { get; set; }
        public string SubmissionID { get; set; }
        public string MessageID { get; set; }
        public IMailboxFilter[] MailboxFilters { get; set; }
        public string Year { get; set; }
        public AttachmentFilteringEnum Attachments { get; set; }
        public ReadFilteringEnum Read { get; set; }
        public NewFilteringEnum New { get; set; }
        public bool IncludeDeleted { get; set; }

        /// <summary>
        /// Filtr zprav jednoho podani.
        /// </summary>
        /// <summary>
        /// Hodnoty vyctu musi byt platne (jinak ArgumentException).
        /// </summary>
        public void Validate()
        {
            // Enum.IsDefined catches integers cast into the enum, e.g. (ReadFilteringEnum)99
            // arriving from a COM client, which the enum type alone does not prevent.
            if (!Enum.IsDefined(typeof(AttachmentFilteringEnum), Attachments))
                throw new ArgumentException("Invalid value of Attachments: " + Attachments);
            if (!Enum.IsDefined(typeof(ReadFilteringEnum), Read))
                throw new ArgumentException("Invalid value of Read: " + Read);
            if (!Enum.IsDefined(typeof(NewFilteringEnum), New))
                throw new ArgumentException("Invalid value of New: " + New);
        }

        public static MailboxMessageFilterObj GetFilterOnSubmissionID(string submissionID)
        {
            // Every other property keeps its default. Null strings and null MailboxFilters impose
            // no condition, and IncludeDeleted false hides deleted messages.
            return new MailboxMessageFilterObj { SubmissionID = submissionID };
        }
    }
}
