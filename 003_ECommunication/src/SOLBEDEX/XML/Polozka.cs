/*
 * Maps one polozka XML element, a priced item with a batch number, a type and a period, for
 * XmlSerializer.
 */
using System.Xml.Serialization;

namespace ECommunication.SOLBEDEX.XML
{
    [XmlRoot("polozka", Namespace = "", IsNullable = false)]
    public class Polozka
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to build instances when reading
        /// XML.
        /// </summary>
        public Polozka()
        {
        }

        /// <summary>
        /// The second constructor lets callers fill all four fields in one call.
        /// </summary>
        public Polozka(string cisloDavky, string typ, string obdobi, decimal? cena)
        {
            CisloDavky = cisloDavky;
            Typ = typ;
            Obdobi = obdobi;
            Cena = cena;
        }


        [XmlElement("cislodavky")]
        public string CisloDavky { get; set; }

        [XmlElement("typ")]
        public string Typ { get; set; }

        [XmlElement("obdobi")]
        public string Obdobi { get; set; }

        [XmlElement("cena")]
        public decimal? Cena { get; set; }
    }
}
