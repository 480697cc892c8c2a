/*
 * With no XmlEnum attributes, XmlSerializer writes and reads each member by its name as spelled
 * here; declaration order only fixes the numeric values 0 to 8.
 */
namespace ECommunication.VZP.XSD.FakturaZaDavkyB2B {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/FakturaZaDavkyB2B")]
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
