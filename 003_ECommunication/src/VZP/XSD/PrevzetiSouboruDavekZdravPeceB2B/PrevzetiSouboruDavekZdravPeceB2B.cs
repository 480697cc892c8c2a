using ECommunication.VZP.B2BWSS2.XSD;
namespace ECommunication.VZP.XSD.PrevzetiSouboruDavekZdravPeceB2B {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.gemsystem.cz/PrevzetiSouboruDavekZdravPeceB2B")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://xmlns.gemsystem.cz/PrevzetiSouboruDavekZdravPeceB2B", IsNullable=false)]
    public class prevzetiSouboruDavekZdravPeceB2BPozadavek {
        
        private string idZpravyField;
        
        private string idSubjektuField;
        
        private TypSubjektuTyp typSubjektuField;
        
        private string uzemniPracovisteField;
        
        private System.DateTime datumPodaniField;
        
        private bool datumPodaniFieldSpecified;
        
        private prevzetiSouboruDavekZdravPeceB2BPozadavekSoubor souborField;
        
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
        
        public prevzetiSouboruDavekZdravPeceB2BPozadavekSoubor soubor {
            get {
                return this.souborField;
            }
            set {
                this.souborField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.gemsystem.cz/PrevzetiSouboruDavekZdravPeceB2B")]
    public class prevzetiSouboruDavekZdravPeceB2BPozadavekSoubor {
        
        private string nazevSouboruField;
        
        private typDatovehoObsahuSouboruTyp typDatovehoObsahuSouboruField;
        
        private TypDatovehoObsahuOdpovedSKTyp typDatovehoObsahuOdpovedSKField;
        
        private bool typDatovehoObsahuOdpovedSKFieldSpecified;
        
        private TypDatovehoObsahuOdpovedVKTyp typDatovehoObsahuOdpovedVKField;
        
        private bool typDatovehoObsahuOdpovedVKFieldSpecified;
        
        private byte[] datovyObsahSouboruField;
        
        public string nazevSouboru {
            get {
                return this.nazevSouboruField;
            }
            set {
                this.nazevSouboruField = value;
            }
        }
        
        public typDatovehoObsahuSouboruTyp typDatovehoObsahuSouboru {
            get {
                return this.typDatovehoObsahuSouboruField;
            }
            set {
                this.typDatovehoObsahuSouboruField = value;
            }
        }
        
        public TypDatovehoObsahuOdpovedSKTyp typDatovehoObsahuOdpovedSK {
            get {
                return this.typDatovehoObsahuOdpovedSKField;
            }
            set {
                this.typDatovehoObsahuOdpovedSKField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typDatovehoObsahuOdpovedSKSpecified {
            get {
                return this.typDatovehoObsahuOdpovedSKFieldSpecified;
            }
            set {
                this.typDatovehoObsahuOdpovedSKFieldSpecified = value;
            }
        }
        
        public TypDatovehoObsahuOdpovedVKTyp typDatovehoObsahuOdpovedVK {
            get {
                return this.typDatovehoObsahuOdpovedVKField;
            }
            set {
                this.typDatovehoObsahuOdpovedVKField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typDatovehoObsahuOdpovedVKSpecified {
            get {
                return this.typDatovehoObsahuOdpovedVKFieldSpecified;
            }
            set {
                this.typDatovehoObsahuOdpovedVKFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] datovyObsahSouboru {
            get {
                return this.datovyObsahSouboruField;
            }
            set {
                this.datovyObsahSouboruField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.gemsystem.cz/PrevzetiSouboruDavekZdravPeceB2B")]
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.gemsystem.cz/PrevzetiSouboruDavekZdravPeceB2B")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://xmlns.gemsystem.cz/PrevzetiSouboruDavekZdravPeceB2B", IsNullable=false)]
    public class prevzetiSouboruDavekZdravPeceB2BOdpoved {
        
        private string korelaceZpravyField;
        
        private string textOdpovediField;
        
        private dokumentTyp dokumentField;
        
        private StavVyrizeniPozadavkuTyp stavVyrizeniPozadavkuField;
        
        public string korelaceZpravy {
            get {
                return this.korelaceZpravyField;
            }
            set {
                this.korelaceZpravyField = value;
            }
        }
        
        public string textOdpovedi {
            get {
                return this.textOdpovediField;
            }
            set {
                this.textOdpovediField = value;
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
