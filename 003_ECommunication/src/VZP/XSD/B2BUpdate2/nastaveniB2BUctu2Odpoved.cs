namespace ECommunication.VZP.XSD.B2BUpdate2 {


    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.gemsystem.cz/B2BUpdate/2.0")]
    [System.Xml.Serialization.XmlRootAttribute("nastaveniB2BUctu2Odpoved", Namespace="http://www.gemsystem.cz/B2BUpdate/2.0", IsNullable=false)]
    public partial class nastaveniB2BUctu2Odpoved {

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("prijimanaZprava", IsNullable=false)]
        public nastaveniB2BUctu2OdpovedSeznamPrijimanychZpravPrijimanaZprava[] seznamPrijimanychZprav { get; set; }

        /// <remarks/>
        public nastaveniB2BUctu2OdpovedStavVyrizeniPozadavku stavVyrizeniPozadavku { get; set; }
    }
}
