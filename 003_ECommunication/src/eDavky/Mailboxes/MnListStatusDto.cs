using System;
using System.Runtime.Serialization;
using ECommunication.eDavky;

namespace ECommunication.eDavky.Mailboxes
{
    /// <summary>
    /// Filtr a razeni seznamu zprav.
    /// </summary>
    [DataContract]
    public class MnListStatusDto
    {
        [DataMember]
        public MailboxMessageFilterDto Filter { get; set; }

        [DataMember]
        public ListSortDescriptorDto[] Order { get; set; }
    }
}
