/*
 * Login element with three string children inside the session; element names come from the
 * XmlElement attributes, not from the property names.
 */
using System.Xml.Serialization;

namespace ECommunication.SOLBEDEX.XML
{
    /// <summary>
    /// Prihlaseni k portalu v sezeni.
    /// </summary>
    [XmlRoot("login", Namespace = "", IsNullable = false)]
    public class Login
    {
        [XmlElement("jmeno")]
        public string Jmeno { get; set; }

        [XmlElement("heslo")]
        public string Heslo { get; set; }

        [XmlElement("pin")]
        public string Pin { get; set; }
    }
}
