/*
 * Maps a platce XML element, holding a code, a name and a nested address, for XmlSerializer.
 */
using System.Xml.Serialization;

namespace ECommunication.SOLBEDEX.XML
{
    [XmlRoot("platce", Namespace = "", IsNullable = false)]
    public class Platce
    {
        [XmlElement("kod")]
        public string Kod { get; set; }

        [XmlElement("jmeno")]
        public string Jmeno { get; set; }

        [XmlElement("adresa")]
        public Adresa Adresa { get; set; }
    }
}
