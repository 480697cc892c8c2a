using System.Xml.Serialization;
namespace ECommunication.VZP.XSD.B2BUpdate2 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gemsystem.cz/B2BUpdate/2.0")]
    public enum typSubjektuType {
        
        zp,
        
        zam,
        
        si,
        
        zpp,
        
        osvc,
        
        poj,
        
        se,
        
        fr,
        
        partner,
        
        CMU,
    }
}
