namespace ECommunication.VZP.B2BWSS2.XSD {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gem.com/b2b/wss/2")]
    public partial class AvizoSeznamZpravTyp {
        
        private AvizoZpravaTyp[] avizoZpravaField;
        
        private bool zkracenoField;
        
        private bool zkracenoFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("avizoZprava")]
        public AvizoZpravaTyp[] avizoZprava {
            get {
                return this.avizoZpravaField;
            }
            set {
                this.avizoZpravaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool zkraceno {
            get {
                return this.zkracenoField;
            }
            set {
                this.zkracenoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zkracenoSpecified {
            get {
                return this.zkracenoFieldSpecified;
            }
            set {
                this.zkracenoFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gem.com/b2b/wss/2")]
    [System.Xml.Serialization.XmlRootAttribute("odeslaniZpravOdpoved", Namespace="http://www.gem.com/b2b/wss/2", IsNullable=false)]
    public partial class OdeslaniZpravOdpovedTyp {
        private string typZpravyField;
        
        private PozadavekOdpovedTyp[] pozadavekField;
        
        private StavVyrizeniPozadavkuTyp stavVyrizeniPozadavkuField;

        /// <remarks/>
        public string typZpravy {
            get {
                return this.typZpravyField;
            }
            set {
                this.typZpravyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pozadavek")]
        public PozadavekOdpovedTyp[] pozadavek {
            get {
                return this.pozadavekField;
            }
            set {
                this.pozadavekField = value;
            }
        }
        
        /// <remarks/>
        public StavVyrizeniPozadavkuTyp stavVyrizeniPozadavku {
            get {
                return this.stavVyrizeniPozadavkuField;
            }
            set {
                this.stavVyrizeniPozadavkuField = value;
            }
        }
    }
}
