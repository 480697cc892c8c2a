/*
 * Organisational-unit element with five string children. Faktura holds these under the orgjednotky
 * wrapper, one orgjednotka element each; element names come from the attributes.
 */
using System.Xml.Serialization;

namespace ECommunication.SOLBEDEX.XML
{
    /// <summary>
    /// Organizacni jednotka poskytovatele, jak ji vraci portal.
    /// </summary>
    [XmlRoot("orgjednotka", Namespace = "", IsNullable = false)]
    public class OrgJednotka
    {
        [XmlElement("icz")]
        public string ICZ { get; set; }

        [XmlElement("ico")]
        public string ICO { get; set; }

        [XmlElement("oznaceni")]
        public string Oznaceni { get; set; }

        [XmlElement("oznaceni2")]
        public string Oznaceni2 { get; set; }

        [XmlElement("ucet")]
        public string Ucet { get; set; }
    }
}
