using System.Xml.Serialization;
namespace ECommunication.VZP.XSD.B2BUpdateRequest {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.gemsystem.cz/B2BUpdate")]
    public enum nastaveniB2BUctuPozadavekNastavB2BKomunikaciUvodniKonfiguraceProtokol {
        
        AS2,
        
        SOAP,
    }
}
