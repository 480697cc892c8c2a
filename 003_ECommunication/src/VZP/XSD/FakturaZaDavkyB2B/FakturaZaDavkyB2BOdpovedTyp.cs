/*
 * XmlSerializer mapping of the fakturaZaDavkyB2BOdpoved root element, whose properties are written
 * as child elements of the same names in declaration order.
 */
namespace ECommunication.VZP.XSD.FakturaZaDavkyB2B {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/FakturaZaDavkyB2B")]
    [System.Xml.Serialization.XmlRootAttribute("fakturaZaDavkyB2BOdpoved", Namespace="http://xmlns.gemsystem.cz/FakturaZaDavkyB2B", IsNullable=false)]
    public class FakturaZaDavkyB2BOdpovedTyp {
        
        public string korelaceZpravy { get; set; }
        
        /// <summary>
        /// A non-nullable enum: if the element is missing on reading it stays 0, which is Item0,
        /// and it is always written.
        /// </summary>
        public StavVyrizeniPozadavkuTyp stavVyrizeniPozadavku { get; set; }
        
        public string textOdpovedi { get; set; }
        
        public dokumentTyp dokument { get; set; }
    }
}
