namespace ECommunication.VZP.XSD.B2BUpdate2 {


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.gemsystem.cz/B2BUpdate/2.0")]
    public partial class nastaveniB2BUctu2PozadavekNastavB2BKomunikaciAktualizujB2BCertifikatZmenaLDAP {
        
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
