using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
    /// <summary>
    /// Stranka seznamu zprav a zaznamy navic.
    /// </summary>
    [DataContract]
    public class MnInfoListDto
    {
        [DataMember]
        public MailboxMessageInfoRecordDto[] Items { get; set; }

        [DataMember]
        public MailboxMessageInfoRecordDto[] AdditionalItems { get; set; }
    }
}
