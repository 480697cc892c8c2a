using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky
{
    /// <summary>
    /// Hodnota SubmissionTypeEnum mezi referencnimi hodnotami vyberu.
    /// </summary>
    [DataContract]
    public class SubmissionTypeEnumDto
    {
        [DataMember]
        public int Value { get; set; }
    }
}
