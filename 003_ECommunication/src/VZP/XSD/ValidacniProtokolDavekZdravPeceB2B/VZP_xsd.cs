namespace ECommunication.VZP.XSD.ValidacniProtokolDavekZdravPeceB2B {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/ValidacniProtokolDavekZdravPeceB2B")]
    [System.Xml.Serialization.XmlRootAttribute("validacniProtokolDavekZdravPeceB2BOdpoved", Namespace="http://xmlns.gemsystem.cz/ValidacniProtokolDavekZdravPeceB2B", IsNullable=false)]
    public partial class ValidacniProtokolDavekZdravPeceB2BOdpovedTyp {
        
        private string korelaceZpravyField;
        
        private ZpracovaniSouboruTyp zpracovaniSouboruField;
        
        private stavVyrizeniPozadavkuTyp stavVyrizeniPozadavkuField;
        
        public string korelaceZpravy {
            get {
                return this.korelaceZpravyField;
            }
            set {
                this.korelaceZpravyField = value;
            }
        }
        
        public ZpracovaniSouboruTyp zpracovaniSouboru {
            get {
                return this.zpracovaniSouboruField;
            }
            set {
                this.zpracovaniSouboruField = value;
            }
        }
        
        public stavVyrizeniPozadavkuTyp stavVyrizeniPozadavku {
            get {
                return this.stavVyrizeniPozadavkuField;
            }
            set {
                this.stavVyrizeniPozadavkuField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/ValidacniProtokolDavekZdravPeceB2B")]
    public partial class ZpracovaniSouboruTyp {
        
        private string iCZField;
        
        private string zpField;
        
        private string upField;
        
        private TypZpracovaniTyp typZpracovaniField;
        
        private TypDatovehoObsahuOdpovedTyp typDatovehoObsahuOdpovedField;
        
        private bool typDatovehoObsahuOdpovedFieldSpecified;
        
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
        
        public TypZpracovaniTyp typZpracovani {
            get {
                return this.typZpracovaniField;
            }
            set {
                this.typZpracovaniField = value;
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
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typDatovehoObsahuOdpovedSpecified {
            get {
                return this.typDatovehoObsahuOdpovedFieldSpecified;
            }
            set {
                this.typDatovehoObsahuOdpovedFieldSpecified = value;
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

namespace ECommunication.VZP.XSD.ProtokolDavekUzaverekZdravPeceB2B {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/ProtokolDavekUzaverekZdravPeceB2B")]
    [System.Xml.Serialization.XmlRootAttribute("protokolDavekUzaverekZdravPeceB2BOdpoved", Namespace="http://xmlns.gemsystem.cz/ProtokolDavekUzaverekZdravPeceB2B", IsNullable=false)]
    public partial class ProtokolDavekUzaverekZdravPeceB2BOdpovedTyp {
        
        private string korelaceZpravyField;
        
        private ZpracovaniSouboruTyp zpracovaniSouboruField;
        
        private stavVyrizeniPozadavkuTyp stavVyrizeniPozadavkuField;
        
        public string korelaceZpravy {
            get {
                return this.korelaceZpravyField;
            }
            set {
                this.korelaceZpravyField = value;
            }
        }
        
        public ZpracovaniSouboruTyp zpracovaniSouboru {
            get {
                return this.zpracovaniSouboruField;
            }
            set {
                this.zpracovaniSouboruField = value;
            }
        }
        
        public stavVyrizeniPozadavkuTyp stavVyrizeniPozadavku {
            get {
                return this.stavVyrizeniPozadavkuField;
            }
            set {
                this.stavVyrizeniPozadavkuField = value;
            }
        }
    }
}
