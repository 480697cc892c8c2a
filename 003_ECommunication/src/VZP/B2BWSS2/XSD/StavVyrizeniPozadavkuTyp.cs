using System.Xml.Serialization;
namespace ECommunication.VZP.B2BWSS2.XSD {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/CommonB2B")]
    public enum StavVyrizeniPozadavkuTyp {
        
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0 = 0,
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1 = 1,
        
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2 = 2,
        
        [System.Xml.Serialization.XmlEnumAttribute("9")]
        Item9 = 9,
        
        [System.Xml.Serialization.XmlEnumAttribute("-1")]
        ItemM1 = -1,
        
        [System.Xml.Serialization.XmlEnumAttribute("-2")]
        ItemM2 = -2,
        
        [System.Xml.Serialization.XmlEnumAttribute("-3")]
        ItemM3 = -3,
        
        [System.Xml.Serialization.XmlEnumAttribute("-4")]
        ItemM4 = -4,
        
        [System.Xml.Serialization.XmlEnumAttribute("-8")]
        ItemM8 = -8,
        
        [System.Xml.Serialization.XmlEnumAttribute("-9")]
        ItemM9 = -9,
        
        [System.Xml.Serialization.XmlEnumAttribute("-10")]
        ItemM10 = -10,
    }
}
