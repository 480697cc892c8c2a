/*
 * The XML text of each value is the member name itself, so renaming a member changes the wire
 * value, while order only sets the numbers 0 to 8.
 */
namespace ECommunication.VZP.XSD.FakturaZaObdobiB2B {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/FakturaZaObdobiB2B")]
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
