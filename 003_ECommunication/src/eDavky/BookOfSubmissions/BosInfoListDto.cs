using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.BookOfSubmissions
{
    /// <summary>
    /// Stranka seznamu knihy podani a zaznamy navic.
    /// </summary>
    [DataContract]
    public class BosInfoListDto
    {
        [DataMember]
        public BookOfSubmissionsRecordInfoDto[] Items { get; set; }

        [DataMember]
        public BookOfSubmissionsRecordInfoDto[] AdditionalItems { get; set; }
    }
}
