namespace ECommunication.VZP.B2BWSS2.XSD {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gem.com/b2b/wss/2")]
    [System.Xml.Serialization.XmlRootAttribute("prijemZpravPozadavek", Namespace="http://www.gem.com/b2b/wss/2", IsNullable=false)]
    public partial class PrijemZpravPozadavekTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("idOdpovedi")]
        public string[] idOdpovedi { get; set; }
    }
}
