using System;
using System.Runtime.Serialization;
using ECommunication.eDavky;

namespace ECommunication.eDavky.BookOfSubmissions
{
    /// <summary>
    /// Filtr a razeni seznamu knihy podani.
    /// </summary>
    [DataContract]
    public class BosListStatusDto
    {
        [DataMember]
        public BookOfSubmissionsFilterDto Filter { get; set; }

        [DataMember]
        public ListSortDescriptorDto[] Order { get; set; }
    }
}
