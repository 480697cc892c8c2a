using System.Xml.Serialization;
namespace ECommunication.VZP.B2BWSS2.XSD {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/CommonB2B")]
    public enum TypSubjektuTyp {
        
        poj,
        
        osvc,
        
        zam,
        
        zp,
        
        si,
        
        se,
        
        fr,
        
        zzp,
        
        partner,
    }
}
