using System.Xml.Serialization;
namespace ECommunication.VZP.XSD.B2BUpdateResponse {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.gemsystem.cz/B2BUpdate")]
    public enum nastaveniB2BUctuOdpovedStavVyrizeniPozadavkuKod {
        
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0 = 0,
        
        [System.Xml.Serialization.XmlEnumAttribute("-1")]
        ItemM1 = -1,
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1 = 1,
        
        [System.Obsolete("This value is obsolete")]
        [System.Xml.Serialization.XmlEnumAttribute("-3")]
        ItemM3 = -3,
    }
}
