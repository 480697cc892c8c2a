namespace ECommunication.VZP.XSD.PredaniZpravyCSCB2B {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.gemsystem.cz/PredaniZpravyCSCB2B")]
    public enum kodovaStranka {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("EE8PC852")]
        EE8PC852,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("EE8MSWIN1250")]
        EE8MSWIN1250,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("EE8ISO8859P2")]
        EE8ISO8859P2,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UTF8")]
        UTF8,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AL32UTF8")]
        AL32UTF8,
    }
}
