namespace ECommunication.VZP.XSD.PredaniZpravyCSCB2B {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.gemsystem.cz/PredaniZpravyCSCB2B")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://xmlns.gemsystem.cz/PredaniZpravyCSCB2B", IsNullable=false)]
    public class PredaniZpravyCSCB2B {
        
        private PredaniZpravyCSCB2BCiselnik[] ciselnikField;
        
        [System.Xml.Serialization.XmlElementAttribute("ciselnik")]
        public PredaniZpravyCSCB2BCiselnik[] ciselnik {
            get {
                return this.ciselnikField;
            }
            set {
                this.ciselnikField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.gemsystem.cz/PredaniZpravyCSCB2B")]
    public class PredaniZpravyCSCB2BCiselnik {
        
        private string oznaceniCiselnikuField;
        
        private string verzeStrukturyField;
        
        private string verzeObsahuField;
        
        private System.DateTime platnostOdField;
        
        private System.DateTime expiraceField;
        
        private string popisStrukturyField;
        
        private string popisObsahuField;
        
        private byte[] anotaceStrukturyField;
        
        private byte[] anotaceObsahuField;
        
        private formatCiselniku formatCiselnikuField;
        
        private kodovaStranka kodovaStrankaField;
        
        private byte[] dataField;
        
        private byte[] srovnavaciProtokolField;
        
        private sloupec[] sloupecField;
        
        public string oznaceniCiselniku {
            get {
                return this.oznaceniCiselnikuField;
            }
            set {
                this.oznaceniCiselnikuField = value;
            }
        }
        
        public string verzeStruktury {
            get {
                return this.verzeStrukturyField;
            }
            set {
                this.verzeStrukturyField = value;
            }
        }
        
        public string verzeObsahu {
            get {
                return this.verzeObsahuField;
            }
            set {
                this.verzeObsahuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime platnostOd {
            get {
                return this.platnostOdField;
            }
            set {
                this.platnostOdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime expirace {
            get {
                return this.expiraceField;
            }
            set {
                this.expiraceField = value;
            }
        }
        
        public string popisStruktury {
            get {
                return this.popisStrukturyField;
            }
            set {
                this.popisStrukturyField = value;
            }
        }
        
        public string popisObsahu {
            get {
                return this.popisObsahuField;
            }
            set {
                this.popisObsahuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] anotaceStruktury {
            get {
                return this.anotaceStrukturyField;
            }
            set {
                this.anotaceStrukturyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] anotaceObsahu {
            get {
                return this.anotaceObsahuField;
            }
            set {
                this.anotaceObsahuField = value;
            }
        }
        
        public formatCiselniku formatCiselniku {
            get {
                return this.formatCiselnikuField;
            }
            set {
                this.formatCiselnikuField = value;
            }
        }
        
        public kodovaStranka kodovaStranka {
            get {
                return this.kodovaStrankaField;
            }
            set {
                this.kodovaStrankaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] srovnavaciProtokol {
            get {
                return this.srovnavaciProtokolField;
            }
            set {
                this.srovnavaciProtokolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("sloupec")]
        public sloupec[] sloupec {
            get {
                return this.sloupecField;
            }
            set {
                this.sloupecField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/PredaniZpravyCSCB2B")]
    public class sloupec {
        
        private int poradiField;
        
        private string nazevSloupceField;
        
        private string datovyTypField;
        
        private string delkaField;
        
        private externi externiField;
        
        private string popisSloupceField;
        
        public int poradi {
            get {
                return this.poradiField;
            }
            set {
                this.poradiField = value;
            }
        }
        
        public string nazevSloupce {
            get {
                return this.nazevSloupceField;
            }
            set {
                this.nazevSloupceField = value;
            }
        }
        
        public string datovyTyp {
            get {
                return this.datovyTypField;
            }
            set {
                this.datovyTypField = value;
            }
        }
        
        public string delka {
            get {
                return this.delkaField;
            }
            set {
                this.delkaField = value;
            }
        }
        
        public externi externi {
            get {
                return this.externiField;
            }
            set {
                this.externiField = value;
            }
        }
        
        public string popisSloupce {
            get {
                return this.popisSloupceField;
            }
            set {
                this.popisSloupceField = value;
            }
        }
    }
}
