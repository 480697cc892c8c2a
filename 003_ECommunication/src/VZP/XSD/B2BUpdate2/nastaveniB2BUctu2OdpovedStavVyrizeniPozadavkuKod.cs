using System.Xml.Serialization;
namespace ECommunication.VZP.XSD.B2BUpdate2 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.gemsystem.cz/B2BUpdate/2.0")]
    public enum nastaveniB2BUctu2OdpovedStavVyrizeniPozadavkuKod {
        
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0 = 0,
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1 = 1,
        
        [System.Xml.Serialization.XmlEnumAttribute("-1")]
        ItemM1 = -1,
        
        [System.Xml.Serialization.XmlEnumAttribute("-2")]
        ItemM2 = -2,
    }
}
