using System.Xml.Serialization;

namespace ECommunication.SOLBEDEX.XML
{
    /// <summary>
    /// Obalka zpravy portalu SOLBEDEX: jedno sezeni (element "soubor").
    /// </summary>
    [XmlRoot("ekomunikace", Namespace = "", IsNullable = false)]
    public class Ekomunikace
    {
        [XmlElement("soubor")]
        public Session Session { get; set; }
    }
}
