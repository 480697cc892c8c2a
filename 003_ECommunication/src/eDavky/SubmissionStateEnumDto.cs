using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky
{
    /// <summary>
    /// Hodnota SubmissionStateEnum mezi referencnimi hodnotami vyberu.
    /// </summary>
    [DataContract]
    public class SubmissionStateEnumDto
    {
        [DataMember]
        public int Value { get; set; }
    }
}
