namespace ECommunication.VZP.XSD.B2BUpdateRequest {


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.gemsystem.cz/B2BUpdate")]
    public partial class nastaveniB2BUctuPozadavekNastavB2BKomunikaciSeznamPrijimanychZpravPrijimanaZprava {
        
        private string typZpravyField;
        
        private string doplnekZpravyField;
        
        private nastaveniB2BUctuPozadavekNastavB2BKomunikaciSeznamPrijimanychZpravPrijimanaZpravaStav stavField;
        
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
        public string doplnekZpravy {
            get {
                return this.doplnekZpravyField;
            }
            set {
                this.doplnekZpravyField = value;
            }
        }
        
        /// <remarks/>
        public nastaveniB2BUctuPozadavekNastavB2BKomunikaciSeznamPrijimanychZpravPrijimanaZpravaStav stav {
            get {
                return this.stavField;
            }
            set {
                this.stavField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.gemsystem.cz/B2BUpdate")]
    public partial class nastaveniB2BUctuPozadavekNastavB2BKomunikaciAktualizujB2BCertifikatZmenaLDAP {
        
        private string uidField;
        
        private byte[] novyPristupovyCertifikatField;
        
        private byte[] novyPodpisovyCertifikatField;
        
        /// <remarks/>
        public string uid {
            get {
                return this.uidField;
            }
            set {
                this.uidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] novyPristupovyCertifikat {
            get {
                return this.novyPristupovyCertifikatField;
            }
            set {
                this.novyPristupovyCertifikatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] novyPodpisovyCertifikat {
            get {
                return this.novyPodpisovyCertifikatField;
            }
            set {
                this.novyPodpisovyCertifikatField = value;
            }
        }
    }
}
