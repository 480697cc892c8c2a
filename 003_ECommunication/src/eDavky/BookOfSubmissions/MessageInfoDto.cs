using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.BookOfSubmissions
{
    /// <summary>
    /// Zprava pojistovny k podani (IMessageInfo).
    /// </summary>
    [DataContract]
    public class MessageInfoDto
    {
        [DataMember]
        public string MessageID { get; set; }

        [DataMember]
        public bool IsRead { get; set; }

        [DataMember]
        public string SubmissionID { get; set; }
    }
}
