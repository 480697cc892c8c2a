/*
 * XML element with three string children, each element name set by its XmlElement attribute;
 * Faktura reaches it as the payer's address.
 */
using System.Xml.Serialization;

namespace ECommunication.SOLBEDEX.XML
{
    [XmlRoot("adresa", Namespace = "", IsNullable = false)]
    public class Adresa
    {
        [XmlElement("ulice")]
        public string Ulice { get; set; }

        [XmlElement("mesto")]
        public string Mesto { get; set; }

        [XmlElement("psc")]
        public string Psc { get; set; }
    }
}
