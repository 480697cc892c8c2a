namespace ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/PrevzetiSouboruDavekZdravPeceB2B")]
    public enum typDatovehoObsahuSouboruTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("text/plain")]
        textplain,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("application/zip")]
        applicationzip,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/PrevzetiSouboruDavekZdravPeceB2B")]
    public enum TypDatovehoObsahuOdpovedSKTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("text/plain")]
        textplain,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("application/zip")]
        applicationzip,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/PrevzetiSouboruDavekZdravPeceB2B")]
    public enum TypDatovehoObsahuOdpovedVKTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("text/plain")]
        textplain,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("application/zip")]
        applicationzip,
    }
}
