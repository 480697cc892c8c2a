/*
 * Members travel in XML under their exact names, for example poj as "poj"; the first member, poj,
 * is also the default value 0.
 */
namespace ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/PrevzetiSouboruDavekZdravPeceB2B")]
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
