namespace ECommunication.VZP.XSD.B2BUpdateRequest {


    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.gemsystem.cz/B2BUpdate")]
    public partial class nastaveniB2BUctuPozadavekNastavB2BKomunikaciAktualizujB2BCertifikat {

        /// <remarks/>
        public nastaveniB2BUctuPozadavekNastavB2BKomunikaciAktualizujB2BCertifikatZmenaLDAP zmenaLDAP { get; set; }
    }
}
