namespace ECommunication.VZP.XSD.ProtokolDavekUzaverekZdravPeceB2B {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/ProtokolDavekUzaverekZdravPeceB2B")]
    public class ZpracovaniSouboruTyp {
        
        private string iCZField;
        
        private string zpField;
        
        private string upField;
        
        private TypDatovehoObsahuOdpovedTyp typDatovehoObsahuOdpovedField;
        
        private byte[] datovyObsahOdpovedField;
        
        public string ICZ {
            get {
                return this.iCZField;
            }
            set {
                this.iCZField = value;
            }
        }
        
        public string ZP {
            get {
                return this.zpField;
            }
            set {
                this.zpField = value;
            }
        }
        
        public string UP {
            get {
                return this.upField;
            }
            set {
                this.upField = value;
            }
        }
        
        public TypDatovehoObsahuOdpovedTyp typDatovehoObsahuOdpoved {
            get {
                return this.typDatovehoObsahuOdpovedField;
            }
            set {
                this.typDatovehoObsahuOdpovedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] datovyObsahOdpoved {
            get {
                return this.datovyObsahOdpovedField;
            }
            set {
                this.datovyObsahOdpovedField = value;
            }
        }
    }
}
