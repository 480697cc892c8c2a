using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.BookOfSubmissions
{
    /// <summary>
    /// Zpravy pojistovny k podani.
    /// </summary>
    [DataContract]
    public class BookOfSubmissionMessagesDto
    {
        [DataMember]
        public int Count { get; set; }

        [DataMember]
        public MessageInfoDto[] MessageInfos { get; set; }
    }
}
