namespace ECommunication.VZP.XSD.FakturaZaDavkyB2B {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/FakturaZaDavkyB2B")]
    [System.Xml.Serialization.XmlRootAttribute("fakturaZaDavkyB2BPozadavek", Namespace="http://xmlns.gemsystem.cz/FakturaZaDavkyB2B", IsNullable=false)]
    public class FakturaZaDavkyB2BPozadavekTyp {
        
        private string idZpravyField;
        
        private string idSubjektuField;
        
        private TypSubjektuTyp typSubjektuField;
        
        private string uzemniPracovisteField;
        
        private System.DateTime datumPodaniField;
        
        private bool datumPodaniFieldSpecified;
        
        private fakturaTyp fakturaField;
        
        public string idZpravy {
            get {
                return this.idZpravyField;
            }
            set {
                this.idZpravyField = value;
            }
        }
        
        public string idSubjektu {
            get {
                return this.idSubjektuField;
            }
            set {
                this.idSubjektuField = value;
            }
        }
        
        public TypSubjektuTyp typSubjektu {
            get {
                return this.typSubjektuField;
            }
            set {
                this.typSubjektuField = value;
            }
        }
        
        public string uzemniPracoviste {
            get {
                return this.uzemniPracovisteField;
            }
            set {
                this.uzemniPracovisteField = value;
            }
        }
        
        public System.DateTime datumPodani {
            get {
                return this.datumPodaniField;
            }
            set {
                this.datumPodaniField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datumPodaniSpecified {
            get {
                return this.datumPodaniFieldSpecified;
            }
            set {
                this.datumPodaniFieldSpecified = value;
            }
        }
        
        public fakturaTyp faktura {
            get {
                return this.fakturaField;
            }
            set {
                this.fakturaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/FakturaZaDavkyB2B")]
    public class fakturaTyp {
        
        private string icField;
        
        private object itemField;
        
        public string IC {
            get {
                return this.icField;
            }
            set {
                this.icField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("fakturaZaDavkyDR", typeof(fakturaZaDavkyDRTyp))]
        [System.Xml.Serialization.XmlElementAttribute("fakturaZaDavkyXML", typeof(fakturaZaDavkyXMLTyp))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/FakturaZaDavkyB2B")]
    public class fakturaZaDavkyDRTyp {
        
        private dokumentTyp dokumentField;
        
        public dokumentTyp dokument {
            get {
                return this.dokumentField;
            }
            set {
                this.dokumentField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/FakturaZaDavkyB2B")]
    public class dokumentTyp {
        
        private string nazevField;
        
        private string mimeField;
        
        private byte[] obsahField;
        
        public string nazev {
            get {
                return this.nazevField;
            }
            set {
                this.nazevField = value;
            }
        }
        
        public string mime {
            get {
                return this.mimeField;
            }
            set {
                this.mimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] obsah {
            get {
                return this.obsahField;
            }
            set {
                this.obsahField = value;
            }
        }
    }
}
