namespace ECommunication.VZP.B2BWSS2.XSD {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gem.com/b2b/wss/2")]
    public partial class AvizoZpravaTyp {
        
        /// <remarks/>
        public string idPozadavku { get; set; }
        
        /// <remarks/>
        public string idOdpovedi { get; set; }
        
        /// <remarks/>
        public StavVyrizeniPozadavkuTyp stavVyrizeniZpravy { get; set; }
    }
}
