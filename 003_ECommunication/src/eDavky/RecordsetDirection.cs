using System.Runtime.Serialization;

namespace ECommunication.eDavky
{
    /// <summary>
    /// Smer vyberu stranky seznamu (jmena jako ECommunication.BookOfSubmissions.RecordsetDirection).
    /// </summary>
    [DataContract]
    public enum RecordsetDirection
    {
        [EnumMember]
        Forward,
        [EnumMember]
        Backward,
    }
}
