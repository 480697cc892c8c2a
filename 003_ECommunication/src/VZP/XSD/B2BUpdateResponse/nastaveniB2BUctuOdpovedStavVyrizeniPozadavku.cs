namespace ECommunication.VZP.XSD.B2BUpdateResponse {


    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.gemsystem.cz/B2BUpdate")]
    public partial class nastaveniB2BUctuOdpovedStavVyrizeniPozadavku {

        /// <remarks/>
        public nastaveniB2BUctuOdpovedStavVyrizeniPozadavkuKod kod { get; set; }
    }
}
