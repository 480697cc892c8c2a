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
        public static MailboxMessageFilterObj GetFilterOnSubmissionID(string submissionID)
        {
            return new MailboxMessageFilterObj { SubmissionID = submissionID };
        }
    }
}
