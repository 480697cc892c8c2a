/*
 * XmlSerializer mapping of the fakturaZaObdobiB2BOdpoved root element, whose properties are
 * written as child elements of the same names in declaration order.
 */
namespace ECommunication.VZP.XSD.FakturaZaObdobiB2B {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/FakturaZaObdobiB2B")]
    [System.Xml.Serialization.XmlRootAttribute("fakturaZaObdobiB2BOdpoved", Namespace="http://xmlns.gemsystem.cz/FakturaZaObdobiB2B", IsNullable=false)]
    public class FakturaZaObdobiB2BOdpovedTyp {
        
        public string korelaceZpravy { get; set; }
        
        /// <summary>
        /// Being a non-nullable enum, it reads as 0 (Item0) when the element is absent and is
        /// written on every serialization.
        /// </summary>
        public StavVyrizeniPozadavkuTyp stavVyrizeniPozadavku { get; set; }
        
        public string textOdpovedi { get; set; }
        
        public dokumentTyp dokument { get; set; }
    }
}
