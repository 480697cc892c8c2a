/*
 * Maps a poskytovatel XML element, with identifiers, a name, an account, an email and an optional
 * facility, for XmlSerializer.
 */
using System.Xml.Serialization;

namespace ECommunication.SOLBEDEX.XML
{
    [XmlRoot("poskytovatel", Namespace = "", IsNullable = false)]
    public class Poskytovatel
    {
        [XmlElement("icz")]
        public string ICZ { get; set; }

        [XmlElement("ico")]
        public string ICO { get; set; }

        [XmlElement("jmeno")]
        public string Jmeno { get; set; }

        /// <summary>
        /// With IsNullable true, a null value is still written, as an empty element marked xsi:nil,
        /// where the other null strings are left out.
        /// </summary>
        [XmlElement("zarizeni", IsNullable = true)]
        public string Zarizeni { get; set; }

        [XmlElement("ucet")]
        public string Ucet { get; set; }

        [XmlElement("spsym")]
        public string Spsym { get; set; }

        [XmlElement("email")]
        public string Email { get; set; }
    }
}
