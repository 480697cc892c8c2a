namespace ECommunication.VZP.XSD.B2BUpdate2 {


    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.gemsystem.cz/B2BUpdate/2.0")]
    public partial class nastaveniB2BUctu2OdpovedSeznamPrijimanychZpravPrijimanaZprava {

        /// <remarks/>
        public string typZpravy { get; set; }

        /// <remarks/>
        public stavType stav { get; set; }
    }
}
