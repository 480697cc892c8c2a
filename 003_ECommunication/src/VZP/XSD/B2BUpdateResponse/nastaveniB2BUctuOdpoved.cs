namespace ECommunication.VZP.XSD.B2BUpdateResponse {


    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.gemsystem.cz/B2BUpdate")]
    [System.Xml.Serialization.XmlRootAttribute("nastaveniB2BUctuOdpoved", Namespace="http://www.gemsystem.cz/B2BUpdate", IsNullable=false)]
    public partial class nastaveniB2BUctuOdpoved {

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("prijimanaZprava", IsNullable=false)]
        public nastaveniB2BUctuOdpovedSeznamPrijimanychZpravPrijimanaZprava[] seznamPrijimanychZprav { get; set; }

        /// <remarks/>
        public nastaveniB2BUctuOdpovedStavVyrizeniPozadavku stavVyrizeniPozadavku { get; set; }
    }
}
