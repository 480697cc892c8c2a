namespace ECommunication.VZP.XSD.FakturaZaDavkyB2B {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/FakturaZaDavkyB2B")]
    public enum StavVyrizeniPozadavkuTyp {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0 = 0,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1 = 1,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2 = 2,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("9")]
        Item9 = 9,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("-1")]
        ItemM1 = -1,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("-2")]
        ItemM2 = -2,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("-3")]
        ItemM3 = -3,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("-4")]
        ItemM4 = -4,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("-8")]
        ItemM8 = -8,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("-9")]
        ItemM9 = -9,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("-10")]
        ItemM10 = -10,
    }
}
