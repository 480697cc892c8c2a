namespace ECommunication.VZP.XSD.B2BUpdateRequest {


    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.gemsystem.cz/B2BUpdate")]
    [System.Xml.Serialization.XmlRootAttribute("nastaveniB2BUctuPozadavek", Namespace="http://www.gemsystem.cz/B2BUpdate", IsNullable=false)]
    public partial class nastaveniB2BUctuPozadavek {

        /// <remarks/>
        public nastaveniB2BUctuPozadavekNastavB2BKomunikaci nastavB2BKomunikaci { get; set; }
    }
}
