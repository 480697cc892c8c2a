using System.Collections.Generic;
using System.Xml.Serialization;

namespace ECommunication.SOLBEDEX.XML
{
    /// <summary>
    /// Maps the root soubor XML element: an id attribute, status fields, login and invoice data,
    /// and nested file entries.
    /// </summary>
    [XmlRoot("soubor", Namespace = "", IsNullable = false)]
    public class Session
    {
        #region Public Properties

        [XmlAttribute("id")]
        public string Id { get; set; }
        [XmlElement("statusline")]
        public string StatusLine { get; set; }
        [XmlElement("statuscode")]
        public string StatusCode { get; set; }
        [XmlElement("idpodani")]
        public string IdPodani { get; set; }
        [XmlElement("login")]
        public Login Login { get; set; }
        [XmlElement("faktura")]
        public Faktura Faktura { get; set; }

        /// <summary>
        /// XmlElement on a list writes each item as a direct soubor child with no wrapper element,
        /// so the root and its entries share one element name.
        /// </summary>
        [XmlElement("soubor")]
        public List<Soubor> Soubory
        {
            // The property has no setter; while reading, XmlSerializer gets the list from this
            // getter and adds items to it, so the getter creates the list on first use.
            get
            {
                if (_soubory == null)
                {
                    _soubory = new List<Soubor>();
                }
                return _soubory;
            }
        }
        #endregion

        #region Private Fields

        private List<Soubor> _soubory;

        #endregion
    }
}
