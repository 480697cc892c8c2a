using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
    /// <summary>
    /// Filtr zprav (IMailboxMessageFilter); Attachments, Read a New jsou hodnoty vyctu.
    /// </summary>
    [DataContract]
    public class MailboxMessageFilterDto
    {
        [DataMember]
        public string UniqueID { get; set; }

        [DataMember]
        public string SubmissionID { get; set; }

        [DataMember]
        public string MessageID { get; set; }

        [DataMember]
        public MailboxFilterDto[] MailboxFilters { get; set; }

        [DataMember]
        public string Year { get; set; }

        [DataMember]
        public int Attachments { get; set; }

        [DataMember]
        public int Read { get; set; }

        [DataMember]
        public int New { get; set; }

        [DataMember]
        public bool IncludeDeleted { get; set; }
    }
}
