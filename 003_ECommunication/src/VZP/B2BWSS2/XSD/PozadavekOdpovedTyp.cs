namespace ECommunication.VZP.B2BWSS2.XSD {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gem.com/b2b/wss/2")]
    public partial class PozadavekOdpovedTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string poradiPozadavku { get; set; }
        
        /// <remarks/>
        public string idPozadavku { get; set; }
    }
}
