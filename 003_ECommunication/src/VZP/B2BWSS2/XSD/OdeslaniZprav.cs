namespace ECommunication.VZP.B2BWSS2.XSD
{
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gem.com/b2b/wss/2")]
    [System.Xml.Serialization.XmlRootAttribute("odeslaniZpravPozadavek", Namespace="http://www.gem.com/b2b/wss/2", IsNullable=false)]
    public partial class OdeslaniZpravPozadavekTyp {
        
        private string typZpravyField;

        private PozadavekTyp[] pozadavekField;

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
        public PozadavekTyp[] pozadavek {
            get {
                return this.pozadavekField;
            }
            set {
                this.pozadavekField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gem.com/b2b/wss/2")]
    public partial class PozadavekTyp {
        
        private byte[] obsahZpravyField;

        private string poradiPozadavkuField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] obsahZpravy {
            get {
                return this.obsahZpravyField;
            }
            set {
                this.obsahZpravyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string poradiPozadavku {
            get {
                return this.poradiPozadavkuField;
            }
            set {
                this.poradiPozadavkuField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gem.com/b2b/wss/2")]
    public partial class ZpravaTyp {
        
        private string typZpravyField;

        private string idPozadavkuField;

        private string idOdpovediField;

        private System.DateTime casVytvoreniField;
        
        private bool casVytvoreniFieldSpecified;

        private byte[] obsahZpravyField;

        private StavVyrizeniPozadavkuTyp stavVyrizeniZpravyField;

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
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string idPozadavku {
            get {
                return this.idPozadavkuField;
            }
            set {
                this.idPozadavkuField = value;
            }
        }

        /// <remarks/>
        public string idOdpovedi {
            get {
                return this.idOdpovediField;
            }
            set {
                this.idOdpovediField = value;
            }
        }

        /// <remarks/>
        public System.DateTime casVytvoreni {
            get {
                return this.casVytvoreniField;
            }
            set {
                this.casVytvoreniField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool casVytvoreniSpecified {
            get {
                return this.casVytvoreniFieldSpecified;
            }
            set {
                this.casVytvoreniFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] obsahZpravy {
            get {
                return this.obsahZpravyField;
            }
            set {
                this.obsahZpravyField = value;
            }
        }

        /// <remarks/>
        public StavVyrizeniPozadavkuTyp stavVyrizeniZpravy {
            get {
                return this.stavVyrizeniZpravyField;
            }
            set {
                this.stavVyrizeniZpravyField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gem.com/b2b/wss/2")]
    public partial class SeznamZpravTyp {
        
        private ZpravaTyp[] zpravaField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("zprava")]
        public ZpravaTyp[] zprava {
            get {
                return this.zpravaField;
            }
            set {
                this.zpravaField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gem.com/b2b/wss/2")]
    public partial class SubjektTyp {
        
        private string idSubjektuField;

        private TypSubjektuTyp typSubjektuField;

        /// <remarks/>
        public string idSubjektu {
            get {
                return this.idSubjektuField;
            }
            set {
                this.idSubjektuField = value;
            }
        }

        /// <remarks/>
        public TypSubjektuTyp typSubjektu {
            get {
                return this.typSubjektuField;
            }
            set {
                this.typSubjektuField = value;
            }
        }
    }
}
