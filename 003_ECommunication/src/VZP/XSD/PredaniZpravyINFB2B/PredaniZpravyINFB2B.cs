namespace ECommunication.VZP.XSD.PredaniZpravyINFB2B {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.gemsystem.cz/PredaniZpravyINFB2B")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://xmlns.gemsystem.cz/PredaniZpravyINFB2B", IsNullable=false)]
    public class PredaniZpravyINFB2BOdpoved {
        
        private string idZpravyField;
        
        private string textZpravyField;
        
        private System.DateTime platnostOdField;
        
        private bool platnostOdFieldSpecified;
        
        private System.DateTime platnostDoField;
        
        private bool platnostDoFieldSpecified;
        
        private dokumentTyp dokumentField;
        
        private int stavVyrizeniOdpovediField;
        
        public string idZpravy {
            get {
                return this.idZpravyField;
            }
            set {
                this.idZpravyField = value;
            }
        }
        
        public string textZpravy {
            get {
                return this.textZpravyField;
            }
            set {
                this.textZpravyField = value;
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
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool platnostOdSpecified {
            get {
                return this.platnostOdFieldSpecified;
            }
            set {
                this.platnostOdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime platnostDo {
            get {
                return this.platnostDoField;
            }
            set {
                this.platnostDoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool platnostDoSpecified {
            get {
                return this.platnostDoFieldSpecified;
            }
            set {
                this.platnostDoFieldSpecified = value;
            }
        }
        
        public dokumentTyp dokument {
            get {
                return this.dokumentField;
            }
            set {
                this.dokumentField = value;
            }
        }
        
        public int stavVyrizeniOdpovedi {
            get {
                return this.stavVyrizeniOdpovediField;
            }
            set {
                this.stavVyrizeniOdpovediField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/PredaniZpravyINFB2B")]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.gemsystem.cz/PredaniZpravyINFB2B")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://xmlns.gemsystem.cz/PredaniZpravyINFB2B", IsNullable=false)]
    public class PredaniZpravyINFB2B {
        
        private string idZpravyField;
        
        private string textZpravyField;
        
        private string prijemceField;
        
        private string prijemceDoplnekField;
        
        private System.DateTime platnostOdField;
        
        private bool platnostOdFieldSpecified;
        
        private System.DateTime platnostDoField;
        
        private bool platnostDoFieldSpecified;
        
        private dokumentTyp dokumentField;
        
        private int stavVyrizeniOdpovediField;
        
        public string idZpravy {
            get {
                return this.idZpravyField;
            }
            set {
                this.idZpravyField = value;
            }
        }
        
        public string textZpravy {
            get {
                return this.textZpravyField;
            }
            set {
                this.textZpravyField = value;
            }
        }
        
        public string prijemce {
            get {
                return this.prijemceField;
            }
            set {
                this.prijemceField = value;
            }
        }
        
        public string prijemceDoplnek {
            get {
                return this.prijemceDoplnekField;
            }
            set {
                this.prijemceDoplnekField = value;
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
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool platnostOdSpecified {
            get {
                return this.platnostOdFieldSpecified;
            }
            set {
                this.platnostOdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime platnostDo {
            get {
                return this.platnostDoField;
            }
            set {
                this.platnostDoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool platnostDoSpecified {
            get {
                return this.platnostDoFieldSpecified;
            }
            set {
                this.platnostDoFieldSpecified = value;
            }
        }
        
        public dokumentTyp dokument {
            get {
                return this.dokumentField;
            }
            set {
                this.dokumentField = value;
            }
        }
        
        public int stavVyrizeniOdpovedi {
            get {
                return this.stavVyrizeniOdpovediField;
            }
            set {
                this.stavVyrizeniOdpovediField = value;
            }
        }
    }
}
