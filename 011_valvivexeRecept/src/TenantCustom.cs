/*
 * Abstract base for building one request to the registry. A subclass's Settings fills the
 * protected fields (root element, namespace, version, SOAP action and flags), and Create then
 * turns them into an XML message, wraps it in a SOAP envelope and returns a SuklMessageCU. Create
 * runs its steps in a fixed order: the root, an optional body from appZprava, the optional Zprava
 * header, an optional namespace rewrite, an optional signature, and finally the envelope.
 * Subclasses also supply reply validation and conversion through ValidateResult and
 * ResponseToXmlDocument.
 */
using System;

namespace valvivex.eRecept
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal abstract class TenantCustom
    {
        protected string defaultNamespace { get; set; }
        protected string comNamespace { get; set; }
        protected bool putZprava = false;
        protected bool putSignature = false;
        protected SuklMessageParams suklMessageParams { get; set; }
        protected SuklSoapGroup suklSoapGroup = SuklSoapGroup.Unknow;
        protected AddToXmlNamespace nsManager { get; set; }
        protected string comDefaultElements { get; set; } = "";
        protected string rootElementName = string.Empty;
        protected string rootElementNamespace { get; set; } = string.Empty;
        protected string commonElementNamespace { get; set; } = "";
        protected string podporovanaVerzeRozhrani { get; set; } = string.Empty;
        protected string soapActionName = string.Empty;
        /// <summary>
        /// Defaults to true, so a subclass must clear it for functions that send no body.
        /// </summary>
        protected bool putBody = true;
        protected SuklApi functionId;
        protected Synchronizer sr;
        protected System.Threading.CancellationTokenSource token;
        protected ParamsSender input;
        protected User user;
        /// <summary>
        /// Created once per instance. PutZprava writes it into ID_Zpravy and Create passes it to
        /// the message, so every message built by this instance carries the same ID.
        /// </summary>
        protected System.Guid iD_Zpravy = System.Guid.NewGuid();
        /// <summary>
        /// Create appends a root element to this document, and a document can hold only one root. A
        /// second Create therefore needs a fresh XmlDocument here.
        /// </summary>
        protected System.Xml.XmlDocument xmlMessage = new System.Xml.XmlDocument { XmlResolver = null };
        protected string HttpMethod = "POST";
        protected string ContentType = "text/xml; charset=utf-8";
        protected string AcceptType = "text/xml; charset=utf-8";
        protected bool UseSslCertificate = true;
        public string ResultElementName { get; protected set; }

        /// <summary>
        /// Copied onto every message Create returns, together with ResultElementName and the HTTP
        /// settings above.
        /// </summary>
        public string JsonRootName { get; protected set; } = "item";

        protected TenantCustom(SuklApi functionId, Synchronizer sr, System.Threading.CancellationTokenSource tokenSource, ParamsSender input, User user)
        {
            TraceHelper.WriteLine(this, "+", "SuklSoapCreate", functionId.ToString());
            this.functionId = functionId;
            this.sr = sr;
            this.token = tokenSource;
            this.input = input;
            this.user = user;
        }

        /// <summary>
        /// The placeholders are {0} for the service name, {1} for the function ID and {2} for the
        /// supported interface version.
        /// </summary>
        protected string messegeError = "Neočekávaný identifikator funkce pro službu {0} - {1} verze rozhrani: {2}.";

        /// <summary>
        /// Nastavení požadavků na dané úložiště.
        /// </summary>
        /// <param name="p"></param>
        public abstract void Settings(SuklMessageParams p);

        /// <summary>
        /// Vytvoření specifického požadavku na dané úložiště.
        /// </summary>
        /// <returns></returns>
        public SuklMessage Create()
        {
            TraceHelper.WriteLine(this, "+", "SuklSoap", "Create message");
            System.Xml.XmlElement rootPozadavek = null;
            // An empty rootElementNamespace gives a root element with no namespace.
            if (Extensions.IsNotNullOrEmpty(rootElementNamespace))
            {
                rootPozadavek = xmlMessage.CreateElement(rootElementName, rootElementNamespace);
            }
            else
            {
                rootPozadavek = xmlMessage.CreateElement(rootElementName);
            }
            xmlMessage.AppendChild(rootPozadavek);

            // The body is added only when putBody is set and appZprava exists. suklMessageParams
            // must already be set by Settings, or this line throws.
            if (putBody && suklMessageParams.appZprava != null)
            {
                System.Xml.XmlDocument tmpDoc = new System.Xml.XmlDocument { XmlResolver = null };

                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    using (var writer = System.Xml.XmlWriter.Create(ms))
                    {
                        suklMessageParams.appZprava.Save(writer);
                        writer.Close();
                        ms.Position = 0;
                    }
                    System.Xml.Linq.XElement xRoot = System.Xml.Linq.XElement.Load(ms);
                    System.Xml.Linq.XNamespace nsPozadavku = rootElementNamespace;

                    // Every element of the body, the root included, is moved into
                    // rootElementNamespace and keeps its local name. An empty namespace string
                    // converts to XNamespace.None, so in that case the namespaces are removed.
                    foreach (System.Xml.Linq.XElement element in xRoot.DescendantsAndSelf())
                    {
                        string path = element.Name.LocalName;
                        if (Extensions.IsNullOrEmpty(path)) path = "";
                        if (element.Parent != null)
                        {
                            if (!string.IsNullOrEmpty(element.Parent?.Name.LocalName))
                            {
                                path = element.Parent.Name.LocalName + "/" + path;
                            }
                        }

                        if (nsPozadavku != null)
                        {
                            element.Name = nsPozadavku.GetName(element.Name.LocalName);
                        }
                        else
                        {
                            element.Name = element.Name.LocalName;
                        }
                    }
                    // The stream is emptied and reused to serialize the renamed tree, which is
                    // then parsed into tmpDoc so that the body can be imported as a DOM node.
                    ms.Position = 0;
                    ms.SetLength(0);

                    using (var writer = System.Xml.XmlWriter.Create(ms))
                    {
                        xRoot.WriteTo(writer);
                        writer.Close();
                        ms.Position = 0;
                    }

                    using (var reader = System.Xml.XmlReader.Create(ms))
                    {
                        tmpDoc.Load(reader);
                    }
                }

                System.Xml.XmlNode importNode = xmlMessage.ImportNode(tmpDoc.DocumentElement, true);
                rootPozadavek.AppendChild(importNode);
            }
            if (putZprava)
            {
                rootPozadavek.AppendChild(PutZprava());
            }
            // add namespace
            if (nsManager != null)
            {
                // When nsManager returns a tree, xmlMessage is replaced by reparsing its text. A
                // null result leaves the message unchanged.
                System.Xml.Linq.XElement addPrefix = nsManager.PozadavekToXElement(xmlMessage, defaultNamespace);
                if (addPrefix != null)
                {
                    xmlMessage.LoadXml(addPrefix.ToString());
                }
            }
            if (putSignature)
            {
                // Signing comes after every change to the message content, so the signature covers
                // the final form. AddSoapHeader afterwards only wraps the message.
                XmlSigner.SignXml(xmlMessage, suklMessageParams.user.UserCertificate);
            }
            SuklMessageXml soapMessage = AddSoapHeader();

            TraceHelper.WriteLine(this, "-", "SuklSoap", "Create message");
            return new SuklMessageCU(soapActionName, suklMessageParams.user.ServerID, suklSoapGroup, soapMessage, podporovanaVerzeRozhrani, iD_Zpravy.ToString()) { HttpMethod = this.HttpMethod, ContentType = this.ContentType, AcceptType = this.AcceptType, UseSslCertificate = this.UseSslCertificate, ResultElementName = this.ResultElementName, JsonRootName = this.JsonRootName };
        }

        /// <summary>
        /// Validace odeslaného a přijatého popřiha.
        /// </summary>
        /// <param name="response">Akutální pozadavek.</param>
        /// <param name="suklMessage">Původní požadavek.</param>
        /// <param name="errMsg">Text chybové zprávy.</param>
        /// <returns></returns>
        public abstract bool ValidateResult(System.Xml.XmlDocument response, SuklMessage suklMessage, ref string errMsg);

        /// <summary>
        /// Specificky převod IResult na System.Xml.XmlDocument pro dané úložiště.
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public abstract System.Xml.XmlDocument ResponseToXmlDocument(ref IResult r, SuklMessage suklMessage, ref string errMsg);

        /// <summary>
        /// Příprava SUKL soap požadavků pro úložiště eReceptu.
        /// </summary>
        /// <returns></returns>
        protected SuklMessageXml AddSoapHeader()
        {
            System.Xml.XmlDocument soapMessage = new System.Xml.XmlDocument { XmlResolver = null };

            System.Xml.XmlElement soapEnvelope = soapMessage.CreateElement("soap:Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
            soapMessage.AppendChild(soapEnvelope);

            System.Xml.XmlElement soapBody = soapMessage.CreateElement("soap:Body", "http://schemas.xmlsoap.org/soap/envelope/");
            soapEnvelope.AppendChild(soapBody);

            // The request root is copied as text into soap:Body, so the envelope holds a reparsed
            // copy of xmlMessage, signature included.
            soapBody.InnerXml = xmlMessage.DocumentElement.OuterXml;
            return new SuklMessageXml(soapMessage);
        }

        /// <summary>
        /// Vytvoření headeru Zprava pro e-Recepty.
        /// </summary>
        /// <returns></returns>
        protected System.Xml.XmlElement PutZprava()
        {
            // Every header element uses rootElementNamespace, the same namespace as the request
            // root.
            System.Xml.XmlElement requestZprava = xmlMessage.CreateElement("Zprava", rootElementNamespace);

            System.Xml.XmlElement idrequestZprava = xmlMessage.CreateElement("ID_Zpravy", rootElementNamespace);
            idrequestZprava.AppendChild(xmlMessage.CreateTextNode(iD_Zpravy.ToString()));
            requestZprava.AppendChild(idrequestZprava);

            System.Xml.XmlElement verzeRequestZprava = xmlMessage.CreateElement("Verze", rootElementNamespace);
            verzeRequestZprava.AppendChild(xmlMessage.CreateTextNode(podporovanaVerzeRozhrani));
            requestZprava.AppendChild(verzeRequestZprava);

            System.Xml.XmlElement odeslanoZprava = xmlMessage.CreateElement("Odeslano", rootElementNamespace);
            // Local time in the round-trip "O" format, which includes fractional seconds and the
            // local UTC offset.
            odeslanoZprava.AppendChild(xmlMessage.CreateTextNode(DateTime.Now.ToString("O")));
            requestZprava.AppendChild(odeslanoZprava);

            System.Xml.XmlElement swKlienta = xmlMessage.CreateElement("SW_Klienta", rootElementNamespace);
            // Names shorter than 12 characters are padded with underscores, so ABC becomes ABC
            // followed by nine underscores. Longer names are left as they are.
            swKlienta.AppendChild(xmlMessage.CreateTextNode(suklMessageParams.user.SWNazev.PadRight(12, '_')));
            requestZprava.AppendChild(swKlienta);

            return requestZprava;
        }
    }
}
