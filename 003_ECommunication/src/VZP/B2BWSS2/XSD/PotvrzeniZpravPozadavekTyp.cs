namespace ECommunication.VZP.B2BWSS2.XSD {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gem.com/b2b/wss/2")]
    [System.Xml.Serialization.XmlRootAttribute("potvrzeniZpravPozadavek", Namespace="http://www.gem.com/b2b/wss/2", IsNullable=false)]
    public partial class PotvrzeniZpravPozadavekTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("idOdpovedi")]
        public string[] idOdpovedi { get; set; }
    }
}
