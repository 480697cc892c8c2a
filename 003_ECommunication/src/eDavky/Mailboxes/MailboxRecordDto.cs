using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
    /// <summary>
    /// Schranka (IMailboxRecord).
    /// </summary>
    [DataContract]
    public class MailboxRecordDto
    {
        [DataMember]
        public string UniqueID { get; set; }

        [DataMember]
        public string MailboxID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string HICCode { get; set; }
    }
}
