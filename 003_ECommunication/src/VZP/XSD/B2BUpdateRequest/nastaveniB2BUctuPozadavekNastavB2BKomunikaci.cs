namespace ECommunication.VZP.XSD.B2BUpdateRequest {


    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.gemsystem.cz/B2BUpdate")]
    public partial class nastaveniB2BUctuPozadavekNastavB2BKomunikaci {

        /// <remarks/>
        public nastaveniB2BUctuPozadavekNastavB2BKomunikaciUvodniKonfigurace uvodniKonfigurace { get; set; }

        /// <remarks/>
        public nastaveniB2BUctuPozadavekNastavB2BKomunikaciAktualizujB2BCertifikat aktualizujB2BCertifikat { get; set; }
    }
}
