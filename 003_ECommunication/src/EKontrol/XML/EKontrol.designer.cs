namespace ECommunication.EKontrol.XML
{
    
    
    [System.Xml.Serialization.XmlRootAttribute("operace", Namespace="", IsNullable=false)]
    public class operaceType : System.Xml.Serialization.IXmlSerializable {
        public bool pozadavek_stavsmlouvy {
            get;
            set;
        }
        
        public bool pozadavek_prubehpojisteni {
            get;
            set;
        }
        
        public bool pozadavek_stavkapitace {
            get;
            set;
        }
        
        public bool pozadavek_stavregistrace {
            get;
            set;
        }

        public bool pozadavek_overeniposkytnutepece {
            get;
            set;
        }
        
        public string pozadavek_overeniposkytnutepece_duvod {
            get;
            set;
        }

        public bool pozadavek_porovnani {
            get;
            set;
        }
        
        public bool pozadavek_porovnani_stavregistrace_icp {
            get;
            set;
        }
        
        public bool pozadavek_showResult {
            get;
            set;
        }
        
        public string cpoj {
            get;
            set;
        }
        
        public string jmpoj {
            get;
            set;
        }
        
        public string icz {
            get;
            set;
        }
        
        public string icp {
            get;
            set;
        }
        
        public string odb {
            get;
            set;
        }
        
        public string kodyPece {
            get;
            set;
        }
        
        public System.DateTime keDni {
            get;
            set;
        }
        
        public ECommunication.EKontrol.AIS.aisDataType aisData {
            get;
            set;
        }

        #region IXmlSerializable Members
        
        System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema() {
            System.Diagnostics.Debug.WriteLine("@ GetSchema()");
            return null;
        }
        
        public void ReadXml(global::System.Xml.XmlReader reader)
        {
            if(reader == null) {
                throw new global::System.ArgumentNullException("reader");
            }
            
            global::System.Xml.XmlNodeType nodeType = reader.MoveToContent();
            if(nodeType != global::System.Xml.XmlNodeType.Element) {
                throw new global::System.IO.InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));
            }
            
            bool isEmpty = reader.IsEmptyElement;
            int currentDepth = reader.Depth;
            
            pozadavek_stavsmlouvy = default(bool);
            pozadavek_prubehpojisteni = default(bool);
            pozadavek_stavkapitace = default(bool);
            pozadavek_stavregistrace = default(bool);
            pozadavek_overeniposkytnutepece = default(bool);
            pozadavek_overeniposkytnutepece_duvod = default(string);
            pozadavek_porovnani = default(bool);
            pozadavek_porovnani_stavregistrace_icp = default(bool);
            pozadavek_showResult = default(bool);
            cpoj = default(string);
            jmpoj = default(string);
            icz = default(string);
            icp = default(string);
            odb = default(string);
            kodyPece = default(string);
            keDni = default(System.DateTime);
            aisData = default(ECommunication.EKontrol.AIS.aisDataType);
            
            // Consume start of the Element
            reader.ReadStartElement();
            
            if (!isEmpty) {
                while(reader.Depth > currentDepth
                           && ((reader.NodeType == global::System.Xml.XmlNodeType.Element) 
                               || reader.Read())) {
                    if(reader.NodeType == global::System.Xml.XmlNodeType.Element) {
                        switch(reader.LocalName) {
                            case "pozadavek":
                                // Read embeded XML
                                pozadavekType pozadavek = new pozadavekType();
                                VALVIVEX.Tools.Helpers.XmlPersistor<pozadavekType> pozadavekPersister = new VALVIVEX.Tools.Helpers.XmlPersistor<pozadavekType>(pozadavek);
                                pozadavekPersister.LoadFromReader(reader);
                                
                                // Store values
                                this.pozadavek_stavsmlouvy = pozadavek.stavsmlouvy;
                                this.pozadavek_prubehpojisteni = pozadavek.prubehpojisteni;
                                this.pozadavek_stavkapitace = pozadavek.stavkapitace;
                                this.pozadavek_stavregistrace = pozadavek.stavregistrace;
                                this.pozadavek_overeniposkytnutepece = pozadavek.overeniposkytnutepece;
                                this.pozadavek_overeniposkytnutepece_duvod = pozadavek.overeniposkytnutepece_duvod;
                                this.pozadavek_porovnani = pozadavek.porovnani;
                                this.pozadavek_porovnani_stavregistrace_icp = pozadavek.porovnani_stavregistrace_icp;
                                this.pozadavek_showResult = pozadavek.showResult;
                                continue;
                            case "vstup":
                                // Read embeded XML
                                vstupType vstup = new vstupType();
                                VALVIVEX.Tools.Helpers.XmlPersistor<vstupType> vstupPersister = new VALVIVEX.Tools.Helpers.XmlPersistor<vstupType>(vstup);
                                vstupPersister.LoadFromReader(reader);
                                
                                // Store values
                                this.cpoj = vstup.cpoj;
                                this.jmpoj = vstup.jmpoj;
                                this.icz = vstup.icz;
                                this.icp = vstup.icp;
                                this.odb = vstup.odb;
                                this.kodyPece = vstup.kodyPece;
                                this.keDni = vstup.keDni;
                                this.aisData = vstup.aisData;
                                continue;
                        }
                        // Skip unknown element
                        reader.Skip();
                    }
                }

                // Consume end of the Element
                nodeType = reader.MoveToContent(); // In case file ended without explicit end element
                if(nodeType == global::System.Xml.XmlNodeType.EndElement) {
                    reader.ReadEndElement();
                }
            }
            
            // Validate optional information
            if(this.keDni == default(System.DateTime) && (this.pozadavek_stavsmlouvy || this.pozadavek_prubehpojisteni || this.pozadavek_stavkapitace || this.pozadavek_stavregistrace)) {
                throw new global::System.IO.InvalidDataException("Element 'vstup/keDni' is required when either 'pozadavek/stavsmlouvy' or 'pozadavek/prubehpojisteni' or 'pozadavek/stavkapitace' or 'pozadavek/stavregistrace' element is present.");
            }
            if(string.IsNullOrEmpty(this.cpoj) && (this.pozadavek_prubehpojisteni || this.pozadavek_stavkapitace || this.pozadavek_stavregistrace || pozadavek_overeniposkytnutepece)) {
                throw new global::System.IO.InvalidDataException("Element 'vstup/cpoj' is required when either 'pozadavek/prubehpojisteni' or 'pozadavek/stavkapitace' or 'pozadavek/stavregistrace' or pozadavek/overeniposkytnutepece element is present.");
            }
            if(string.IsNullOrEmpty(this.icp) && this.pozadavek_stavsmlouvy) {
                throw new global::System.IO.InvalidDataException("Element 'vstup/icp' is required when 'pozadavek/stavsmlouvy' element is present.");
            }
            if(string.IsNullOrEmpty(this.odb) && this.pozadavek_stavregistrace)
            {
                throw new global::System.IO.InvalidDataException("Element 'vstup/odb' is required when 'pozadavek/stavregistrace' element is present.");
            }
            if (string.IsNullOrEmpty(this.kodyPece) && this.pozadavek_overeniposkytnutepece)
            {
                throw new global::System.IO.InvalidDataException("Element 'vstup/kodyPece' is required when 'pozadavek/overeniposkytnutepece' element is present.");
            }
        }
        
        public void WriteXml(global::System.Xml.XmlWriter writer)
        {
            if((writer == null)) {
                throw new global::System.ArgumentNullException("writer");
            }
            
            // Serialize pozadavek element
            writer.WriteStartElement("pozadavek");
            if (this.pozadavek_stavsmlouvy) {
                writer.WriteElementString("stavsmlouvy", null);
            }
            if (this.pozadavek_prubehpojisteni) {
                writer.WriteElementString("prubehpojisteni", null);
            }
            if (this.pozadavek_stavkapitace) {
                writer.WriteElementString("stavkapitace", null);
            }
            if (this.pozadavek_stavregistrace) {
                writer.WriteElementString("stavregistrace", null);
            }
            if (this.pozadavek_overeniposkytnutepece) {
                writer.WriteStartElement("overeniposkytnutepece");
                if(!string.IsNullOrEmpty(this.pozadavek_overeniposkytnutepece_duvod)) {
                    writer.WriteAttributeString("duvod", this.pozadavek_overeniposkytnutepece_duvod);
                }
                writer.WriteEndElement();
            }
            if (this.pozadavek_porovnani) {
                writer.WriteElementString("porovnani", null);
            }
            if (this.pozadavek_porovnani_stavregistrace_icp) {
                writer.WriteElementString("porovnani_stavregistrace_icp", null);
            }
            if (this.pozadavek_showResult) {
                writer.WriteElementString("showResult", null);
            }
            writer.WriteEndElement();
            
            // Serialize vstup element
            writer.WriteStartElement("vstup");
            if(!string.IsNullOrEmpty(this.cpoj)) {
                writer.WriteElementString("cpoj", this.cpoj);
            }
            if(!string.IsNullOrEmpty(this.jmpoj)) {
                writer.WriteElementString("jmpoj", this.jmpoj);
            }
            if(!string.IsNullOrEmpty(this.icz)) {
                writer.WriteElementString("icz", this.icz);
            }
            if(!string.IsNullOrEmpty(this.icp)) {
                writer.WriteElementString("icp", this.icp);
            }
            if (!string.IsNullOrEmpty(this.odb)) {
                writer.WriteElementString("odb", this.odb);
            }
            if (!string.IsNullOrEmpty(this.kodyPece)) {
                writer.WriteElementString("kodyPece", this.kodyPece);
            }
            writer.WriteElementString("keDni", global::System.Xml.XmlConvert.ToString(this.keDni, "yyyy-MM-dd"));
            if (this.aisData != null && !this.aisData.IsEmpty) {
                writer.WriteStartElement("aisData");
                this.aisData.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            
        }
        
        public void ReadXml(global::System.IO.Stream stream, global::System.Text.Encoding encoding, bool validateSchema) {
            if((stream == null)) {
                throw new global::System.ArgumentNullException("stream");
            }
            
            global::System.Xml.XmlReaderSettings settings = new global::System.Xml.XmlReaderSettings();
            if(validateSchema) {
                global::System.Xml.Schema.XmlSchemaSet schemaSet = new global::System.Xml.Schema.XmlSchemaSet();
                global::System.Xml.Schema.XmlSchema schema;
                using (System.IO.Stream schemaStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(this.GetType(), "XSD.Schema.xsd"))
                {
                    schema = global::System.Xml.Schema.XmlSchema.Read(schemaStream, null);
                }
                schemaSet.Add(schema);
                settings.ValidationType = global::System.Xml.ValidationType.Schema;
                settings.Schemas = schemaSet;
            }
            
            using (VALVIVEX.Tools.Helpers.StreamWrapper wrapper = new VALVIVEX.Tools.Helpers.StreamWrapper(stream))
            {
                using (System.IO.StreamReader sw = new System.IO.StreamReader(wrapper, encoding, true))
                {
                    using (global::System.Xml.XmlReader reader = global::System.Xml.XmlReader.Create(sw, settings))
                    {
                        VALVIVEX.Tools.Helpers.XmlPersistor<operaceType> persister = new VALVIVEX.Tools.Helpers.XmlPersistor<operaceType>(this);
                        persister.LoadFromReader(reader);
                    }
                }
            }
        }

        public void WriteXml(global::System.IO.Stream stream, global::System.Text.Encoding encoding) {
            if((stream == null)) {
                throw new global::System.ArgumentNullException("stream");
            }

            VALVIVEX.Tools.Helpers.XmlPersistor<operaceType> persister = new VALVIVEX.Tools.Helpers.XmlPersistor<operaceType>(this);
            persister.SaveToStream(stream, encoding);
        }
        
        #endregion
    }
    
    [System.Xml.Serialization.XmlRootAttribute("operaceOdpoved", Namespace="", IsNullable=false)]
    public class operaceOdpovedType : System.Xml.Serialization.IXmlSerializable {
        
        public operaceType operace {
            get;
            set;
        }
        
        public operaceOdpovedTypeStavsmlouvy stavsmlouvy {
            get;
            set;
        }

        public operaceOdpovedTypePrubehpojisteni prubehpojisteni
        {
            get;
            set;
        }

        public operaceOdpovedTypeStavkapitace stavkapitace {
            get;
            set;
        }
        
        public operaceOdpovedTypeStavregistrace stavregistrace {
            get;
            set;
        }

        public operaceOdpovedTypeOvereniPoskytnutePece overeniposkytnutepece {
            get;
            set;
        }

        public ECommunication.EKontrol.AIS.Difference[] porovnani {
            get;
            set;
        }
        
        public ECommunication.EKontrol.AIS.aisDataType aisData {
            get;
            set;
        }
        #region IXmlSerializable Members
        
        System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema() {
            System.Diagnostics.Debug.WriteLine("@ GetSchema()");
            return null;
        }
        
        void System.Xml.Serialization.IXmlSerializable.ReadXml(global::System.Xml.XmlReader reader) {
            if ((reader == null)) {
                throw new global::System.ArgumentNullException("reader");
            }
            
            global::System.Xml.XmlNodeType nodeType = reader.MoveToContent();
            if(nodeType != global::System.Xml.XmlNodeType.Element) {
                throw new global::System.IO.InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));
            }
            
            bool isEmpty = reader.IsEmptyElement;
            int currentDepth = reader.Depth;
            global::System.Collections.Generic.List<ECommunication.EKontrol.AIS.Difference> neshody = new System.Collections.Generic.List<ECommunication.EKontrol.AIS.Difference>();

            operace = default(operaceType);
            stavsmlouvy = default(operaceOdpovedTypeStavsmlouvy);
            prubehpojisteni = default(operaceOdpovedTypePrubehpojisteni);
            stavkapitace = default(operaceOdpovedTypeStavkapitace);
            stavregistrace = default(operaceOdpovedTypeStavregistrace);
            overeniposkytnutepece = default(operaceOdpovedTypeOvereniPoskytnutePece);
            porovnani = default(ECommunication.EKontrol.AIS.Difference[]);
            aisData = default(ECommunication.EKontrol.AIS.aisDataType);

            // Consume start of the Element
            reader.ReadStartElement();
            
            if (!isEmpty) {
                while (reader.Depth > currentDepth && ((reader.NodeType == global::System.Xml.XmlNodeType.Element) || reader.Read())) {
                    if (reader.NodeType == global::System.Xml.XmlNodeType.Element) {
                        switch (reader.LocalName) {
                            case "operace":
                                // Read embeded XML
                                operaceType operaceOdpoved = new operaceType();
                                operaceOdpoved.ReadXml(reader);
                                this.operace = operaceOdpoved;
                                continue;
                            case "stavsmlouvy":
                                // Read embeded XML
                                operaceOdpovedTypeStavsmlouvy stavSmlouvy = new operaceOdpovedTypeStavsmlouvy();
                                stavSmlouvy.ReadXml(reader);
                                this.stavsmlouvy = stavSmlouvy;
                                continue;
                            case "prubehpojisteni":
                                // Read embeded XML
                                operaceOdpovedTypePrubehpojisteni prubehPojisteni = new operaceOdpovedTypePrubehpojisteni();
                                prubehPojisteni.ReadXml(reader);
                                this.prubehpojisteni = prubehPojisteni;
                                continue;
                            case "stavkapitace":
                                // Read embeded XML
                                operaceOdpovedTypeStavkapitace stavRegistraceKapitaci = new operaceOdpovedTypeStavkapitace();
                                stavRegistraceKapitaci.ReadXml(reader);
                                this.stavkapitace = stavRegistraceKapitaci;
                                continue;
                            case "stavregistrace":
                                // Read embeded XML
                                operaceOdpovedTypeStavregistrace stavRegistrace = new operaceOdpovedTypeStavregistrace();
                                stavRegistrace.ReadXml(reader);
                                this.stavregistrace = stavRegistrace;
                                continue;
                            case "overeniposkytnutepece":
                                // Read embeded XML
                                operaceOdpovedTypeOvereniPoskytnutePece overeniPoskytnutePece = new operaceOdpovedTypeOvereniPoskytnutePece();
                                overeniPoskytnutePece.ReadXml(reader);
                                this.overeniposkytnutepece = overeniPoskytnutePece;
                                continue;
                            case "porovnani":
                                if(reader.IsEmptyElement) {
                                    reader.Skip();
                                    continue;
                                }
                                if(!reader.ReadToDescendant("neshoda")) {
                                    continue;
                                }
                                do {
                                    string neshoda = reader.GetAttribute("hodnota");
                                    string aisHodnota = reader.GetAttribute("aisValue");
                                    string zpHodnota = reader.GetAttribute("zpValue");
                                    ECommunication.EKontrol.AIS.DifferenceType typ = ECommunication.EKontrol.AIS.DifferenceType.Error;
                                    string diffKind = reader.GetAttribute("diffKind");
                                    if (!string.IsNullOrEmpty(diffKind)) {
                                        typ = (ECommunication.EKontrol.AIS.DifferenceType)System.Enum.Parse(typeof(ECommunication.EKontrol.AIS.DifferenceType), diffKind);
                                    }
                                    ECommunication.EKontrol.AIS.Difference difference = new ECommunication.EKontrol.AIS.Difference(neshoda, aisHodnota, zpHodnota, typ);
                                    neshody.Add(difference);
                                } while (reader.ReadToNextSibling("neshoda"));
                                continue;
                            case "aisData":
                                ECommunication.EKontrol.AIS.aisDataType ais = new ECommunication.EKontrol.AIS.aisDataType();
                                ais.ReadXml(reader);
                                if(ais.IsEmpty) {
                                    continue;
                                }
                                this.aisData = ais;
                                continue;
                        }
                        // Skip unknown element
                        reader.Skip();
                    }
                }
                
                // Consume end of the Element
                nodeType = reader.MoveToContent(); // In case file ended without explicit end element
                if (nodeType == global::System.Xml.XmlNodeType.EndElement) {
                    reader.ReadEndElement();
                }
            }
            if (neshody.Count > 0) {
                porovnani = neshody.ToArray();
            }
        }
        
        void System.Xml.Serialization.IXmlSerializable.WriteXml(global::System.Xml.XmlWriter writer) {
            if ((writer == null)) {
                throw new global::System.ArgumentNullException("writer");
            }
            if (operace != null) {
                writer.WriteStartElement("operace");
                operace.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (stavsmlouvy != null) {
                writer.WriteStartElement("stavsmlouvy");
                stavsmlouvy.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (prubehpojisteni != null) {
                writer.WriteStartElement("prubehpojisteni");
                prubehpojisteni.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (stavkapitace != null) {
                writer.WriteStartElement("stavkapitace");
                stavkapitace.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (stavregistrace != null) {
                writer.WriteStartElement("stavregistrace");
                stavregistrace.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (overeniposkytnutepece != null) {
                writer.WriteStartElement("overeniposkytnutepece");
                overeniposkytnutepece.WriteXml(writer);
                writer.WriteEndElement();
            }
            if (porovnani != null && porovnani.Length > 0) {
                writer.WriteStartElement("porovnani");
                foreach(ECommunication.EKontrol.AIS.Difference diff in porovnani) {
                    writer.WriteStartElement("neshoda");
                    writer.WriteAttributeString("hodnota", diff.Property);
                    writer.WriteAttributeString("aisValue", diff.AisValue);
                    writer.WriteAttributeString("zpValue", diff.ZpValue);
                    writer.WriteAttributeString("diffKind", diff.DifType.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            if (this.aisData != null && !this.aisData.IsEmpty) {
                writer.WriteStartElement("aisData");
                this.aisData.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        public void ReadXml(global::System.IO.Stream stream, global::System.Text.Encoding encoding, bool validateSchema) {
            if((stream == null)) {
                throw new global::System.ArgumentNullException("stream");
            }
            
            global::System.Xml.XmlReaderSettings settings = new global::System.Xml.XmlReaderSettings();
            if(validateSchema) {
                global::System.Xml.Schema.XmlSchemaSet schemaSet = new global::System.Xml.Schema.XmlSchemaSet();
                global::System.Xml.Schema.XmlSchema schema;
                using (System.IO.Stream schemaStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(this.GetType(), "XSD.Schema.xsd"))
                {
                    schema = global::System.Xml.Schema.XmlSchema.Read(schemaStream, null);
                }
                schemaSet.Add(schema);
                settings.ValidationType = global::System.Xml.ValidationType.Schema;
                settings.Schemas = schemaSet;
            }
            
            using (VALVIVEX.Tools.Helpers.StreamWrapper wrapper = new VALVIVEX.Tools.Helpers.StreamWrapper(stream))
            {
                using (System.IO.StreamReader sw = new System.IO.StreamReader(wrapper, encoding, true))
                {
                    using (global::System.Xml.XmlReader reader = global::System.Xml.XmlReader.Create(sw, settings))
                    {
                        VALVIVEX.Tools.Helpers.XmlPersistor<operaceOdpovedType> persister = new VALVIVEX.Tools.Helpers.XmlPersistor<operaceOdpovedType>(this);
                        persister.LoadFromReader(reader);
                    }
                }
            }
        }

        public void WriteXml(global::System.IO.Stream stream, global::System.Text.Encoding encoding) {
            if((stream == null)) {
                throw new global::System.ArgumentNullException("stream");
            }

            VALVIVEX.Tools.Helpers.XmlPersistor<operaceOdpovedType> persister = new VALVIVEX.Tools.Helpers.XmlPersistor<operaceOdpovedType>(this);
            persister.SaveToStream(stream, encoding);
        }
        
        #endregion
    }
    
    public class operaceOdpovedTypeStavsmlouvy : operaceOdpovedTypeResponse<ECommunicationServer.Services.StavSmlouvyWebReference.stavSmlouvyICPICPPB2BOdpoved> {
        
        protected override string ServerResponseElementName {
            get { return "stavSmlouvyICPICPPB2BOdpoved"; }
        }
    }
    
    public class operaceOdpovedTypePrubehpojisteni : operaceOdpovedTypeResponse<ECommunicationServer.Services.StavPojisteniWebReference.stavPojisteniB2BOdpoved> {
        
        protected override string ServerResponseElementName {
            get { return "stavPojisteniB2BOdpoved"; }
        }

    }
    
    public class operaceOdpovedTypeStavkapitace : operaceOdpovedTypeResponse<ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.kapitacniRegistraceResponse> {
        
        protected override string ServerResponseElementName {
            get { return "infoRegPojKeKapitaciB2BOdpoved";  }
        }
    }

    public class operaceOdpovedTypeStavregistrace : operaceOdpovedTypeResponse<ECommunicationServer.Services.RegistracePojistenceWebReference.registracePojistenceResponse> {
        
        protected override string ServerResponseElementName {
            get { return "registracePojistencePZSB2BOdpoved"; }
        }
    }

    public class operaceOdpovedTypeOvereniPoskytnutePece : operaceOdpovedTypeResponse<ECommunicationServer.Services.OvereniPoskytnutePeceWebReference.overeniPoskytnutePeceOdpovedTyp> {
        
        protected override string ServerResponseElementName {
            get { return "overeniPoskytnutePeceOdpovedTyp"; }
        }
    }
    
    public abstract class operaceOdpovedTypeResponse<RESP> where RESP : class, new () {
        
        protected abstract string ServerResponseElementName { get; }
        
        private RESP serverResponse;
        
        public RESP ServerResponse {
            get { return this.serverResponse; }
            set { this.serverResponse = value; }
        }
        
        public exceptionType exception {
            get;
            set;
        }
        
        internal void ReadXml(global::System.Xml.XmlReader reader) {
            if ((reader == null)) {
                throw new global::System.ArgumentNullException("reader");
            }
            
            this.serverResponse = default(RESP);
            this.exception = default(exceptionType);
        
            int currentDepth = reader.Depth;
            while(reader.Read() && reader.Depth > currentDepth) {
                if(reader.NodeType == global::System.Xml.XmlNodeType.Element) {
                    if(reader.LocalName == this.ServerResponseElementName) {
                        RESP serverResponse = ECommunicationServer.Cache.ResponseSerializer.DeserializeResponse<RESP>(reader);
                        this.serverResponse = serverResponse;
                    }
                    else if(reader.LocalName == "exception") {
                        exceptionType exception = new exceptionType();
                        exception.ReadXml(reader);
                        if(!exception.IsEmpty) {
                            this.exception = exception;
                        }
                    }
                }
            }
            
            if (this.exception == null && this.serverResponse == null) {
                throw new global::System.IO.InvalidDataException(string.Format("Both 'exception' and '{0}' elements are missing.", this.ServerResponseElementName));
            }
        }
        
        public void WriteXml(global::System.Xml.XmlWriter writer) {
            if((writer == null)) {
                throw new global::System.ArgumentNullException("writer");
            }
            
            if(this.serverResponse != null) {
                ECommunicationServer.Cache.ResponseSerializer.SerializeResponse<RESP>(this.serverResponse, writer);
            }
            if (this.exception != null) {
                writer.WriteStartElement("exception");
                this.exception.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
        
    public class exceptionType {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string message {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TypeOfException {
            get;
            set;
        }

        internal bool IsEmpty {
            get { return string.IsNullOrEmpty(this.message) && string.IsNullOrEmpty(this.TypeOfException); }
        }
        
        internal void ReadXml(global::System.Xml.XmlReader reader) {
            if ((reader == null)) {
                throw new global::System.ArgumentNullException("reader");
            }
            
            global::System.Xml.XmlNodeType nodeType = reader.MoveToContent();
            if(nodeType != global::System.Xml.XmlNodeType.Element) {
                throw new global::System.IO.InvalidDataException(string.Format("Invalid start node type '{0}', name '{1}'.", nodeType, reader.LocalName));
            }
            
            bool isEmpty = reader.IsEmptyElement;
            int currentDepth = reader.Depth;
            
            this.message = default(string);
            this.TypeOfException = default(string);
            
            // Consume start of the Element
            reader.ReadStartElement();
            
            if(!isEmpty) {
                while(reader.Depth > currentDepth
                            && ((reader.NodeType == global::System.Xml.XmlNodeType.Element) 
                                || reader.Read())) {
                    if(reader.NodeType == global::System.Xml.XmlNodeType.Element) {
                        switch(reader.LocalName) {
                            case "message":
                                this.message = reader.ReadElementContentAsString();
                                continue;
                            case "TypeOfException":
                                this.TypeOfException = reader.ReadElementContentAsString();
                                continue;
                        }
                        // Skip unknown element
                        reader.Skip();
                    }
                }
                
                // Consume end of the Element
                nodeType = reader.MoveToContent(); // In case file ended without explicit end element
                if(nodeType == global::System.Xml.XmlNodeType.EndElement) {
                    reader.ReadEndElement();
                }
            }
        }
        
        internal void WriteXml(global::System.Xml.XmlWriter writer) {
            if((writer == null)) {
                throw new global::System.ArgumentNullException("writer");
            }
            if(!string.IsNullOrEmpty(this.message)) {
                writer.WriteElementString("message", this.message);
            }
            if(!string.IsNullOrEmpty(this.TypeOfException)) {
                writer.WriteElementString("TypeOfException", this.TypeOfException);
            }
        }
    }
}
