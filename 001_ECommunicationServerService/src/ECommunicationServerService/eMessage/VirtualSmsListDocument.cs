using System.Runtime.Serialization;
using System.Xml;

namespace cz.valvivex.com.EBooking
{
    /// <summary>
    /// Seznam naplánovaných SMS (DataArray s položkami DataItem).
    /// </summary>
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class VirtualSmsListDocument
    {
        [DataMember]
        public XmlElement VirtualSmsList { get; set; }
    }
}
