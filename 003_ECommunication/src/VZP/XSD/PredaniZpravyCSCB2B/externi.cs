namespace ECommunication.VZP.XSD.PredaniZpravyCSCB2B {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.gemsystem.cz/PredaniZpravyCSCB2B")]
    public enum externi {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("A")]
        A,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("N")]
        N,
    }
}
