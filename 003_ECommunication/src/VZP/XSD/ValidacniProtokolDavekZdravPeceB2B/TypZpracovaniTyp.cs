namespace ECommunication.VZP.XSD.ValidacniProtokolDavekZdravPeceB2B {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/ValidacniProtokolDavekZdravPeceB2B")]
    public enum TypZpracovaniTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SK")]
        SK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("VK")]
        VK,
    }
}
