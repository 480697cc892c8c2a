using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky
{
    /// <summary>
    /// Vyber stranky seznamu (ListSelector); ReferenceItemValues nese object[] hodnot referencni polozky.
    /// </summary>
    [DataContract]
    [KnownType(typeof(object[]))]
    [KnownType(typeof(SubmissionStateEnumDto))]
    [KnownType(typeof(SubmissionTypeEnumDto))]
    [KnownType(typeof(BookOfSubmissions.BookOfSubmissionMessagesDto))]
    public class ListSelectorDto
    {
        [DataMember]
        public object ReferenceItemValues { get; set; }

        [DataMember]
        public RecordsetDirection Direction { get; set; }

        [DataMember]
        public int RequestedLength { get; set; }

        [DataMember]
        public int ExtendToLength { get; set; }
    }
}
