namespace ECommunication.VZP.XSD.PredaniZpravyCSCB2B {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.gemsystem.cz/PredaniZpravyCSCB2B")]
    public enum formatCiselniku {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CSV")]
        CSV,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("XML")]
        XML,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("TXT")]
        TXT,
    }
}
