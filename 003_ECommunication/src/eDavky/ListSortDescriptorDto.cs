using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky
{
    /// <summary>
    /// Razeni seznamu (ListSortDescriptor) pro sluzbu eDavky.
    /// </summary>
    [DataContract]
    public class ListSortDescriptorDto
    {
        [DataMember]
        public string PropertyName { get; set; }

        [DataMember]
        public System.ComponentModel.ListSortDirection SortDirection { get; set; }
    }
}
