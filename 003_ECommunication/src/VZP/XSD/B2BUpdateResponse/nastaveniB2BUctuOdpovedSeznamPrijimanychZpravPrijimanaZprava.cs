namespace ECommunication.VZP.XSD.B2BUpdateResponse {


    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.gemsystem.cz/B2BUpdate")]
    public partial class nastaveniB2BUctuOdpovedSeznamPrijimanychZpravPrijimanaZprava {

        /// <remarks/>
        public string typZpravy { get; set; }

        /// <remarks/>
        public nastaveniB2BUctuOdpovedSeznamPrijimanychZpravPrijimanaZpravaStav stav { get; set; }
    }
}
