/*
 * Holds the outcome of one CSSZ call: the service status, the application status, request and
 * response identifiers, protocol bookkeeping and transport error details. LoadResult fills the
 * parsed fields from a response document. It finds the payload either under Result/Output/RawData
 * or, after namespaces are stripped, under an Envelope/Body. Status strings pass through private
 * setters that upper-case them and parse them into CsszResponseStatus, falling back to NONE.
 * Callers such as CsszTrans and CsszTransaction set the protocol and HTTP fields afterwards. ToXml
 * then writes everything as a VALVIVEX block followed by a CSSZ block.
 */
using logger = valvivex.eneschopenka.logger;

namespace valvivex.eNeschopenka
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Xml;
    using System.Xml.Linq;
    using Newtonsoft.Json.Linq;

    [ComVisible(false)]
    public class CsszResult : IResult, IInterubleResult, IDisposable
    {
        /// <summary>
        /// Only calls GC.SuppressFinalize; no field is released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Service-level result taken from OdpovedHlavicka/OdpovedInfo/Status/VysledekKod;
        /// IsSuccessful is computed from it.
        /// </summary>
        public CsszResponseStatus status { get; private set; }

        /// <summary>
        /// Parses by name after ToUpper, so "ok" and "Ok" both map to OK. A null value or a name
        /// not in the enum makes the conversion throw, and the catch turns that into NONE.
        /// </summary>
        private string statusAsString
        {
            get
            {
                return this.status.ToString();
            }
            set
            {
                try
                {
                    this.status = (CsszResponseStatus)System.Enum.Parse(typeof(CsszResponseStatus), value.ToUpper()); ;
                }
                catch (Exception)
                {
                    this.status = CsszResponseStatus.NONE;
                }
            }
        }

        /// <summary>
        /// Sub-code and description of a non-OK service status; both stay empty when the status is
        /// OK.
        /// </summary>
        public string vysledekKod { get; private set; } = "";
        public string vysledekPopis { get; private set; } = "";

        public CsszResponseStatus aplikacniStatus { get; private set; }

        /// <summary>
        /// Same parsing rule as statusAsString, feeding aplikacniStatus.
        /// </summary>
        private string aplikacniStatusAsString
        {
            get
            {
                return this.aplikacniStatus.ToString();
            }
            set
            {
                try
                {
                    this.aplikacniStatus = (CsszResponseStatus)System.Enum.Parse(typeof(CsszResponseStatus), value.ToUpper()); ;
                }
                catch (Exception)
                {
                    this.aplikacniStatus = CsszResponseStatus.NONE;
                }
            }
        }

        /// <summary>
        /// aplikacniKod comes from ChybaSubKod for CHYBA or VarovaniSubKod for VAROVANI and stays
        /// empty otherwise; aplikacniPopis is read for any status.
        /// </summary>
        public string aplikacniKod { get; private set; } = "";
        public string aplikacniPopis { get; private set; } = "";

        /// <summary>
        /// Identifiers copied from the response header; they stay empty when the header status
        /// element is absent.
        /// </summary>
        public string jednotneEvidencniCislo { get; private set; } = "";
        public string pozadavekId { get; private set; } = "";
        public string odpovedId { get; private set; } = "";
        public int idProtokolu { get; set; }
        /// <summary>
        /// Transport-level details set by callers; ToXml writes them inside an Exception element
        /// only when HttpStatusCsszException is set.
        /// </summary>
        public Exception HttpStatusCsszException { get; set; }
        public string HttpStatusCsszState { get; set; } = "";
        /// <summary>
        /// These defaults report a successful HTTP exchange until a caller overwrites them;
        /// SendToServer sets Cancel or Success in offline, cancel and BIS modes.
        /// </summary>
        public string HttpStatusCssz { get; set; } = "Success";
        public string HttpStatusCsszCode { get; set; } = "200";
        public string HttpStatusCsszMessage { get; set; } = "";
        public string HttpStatusCsszMessageDetail { get; set; } = "";
        public string HttpStatusCsszOriginalMessage { get; set; } = "";
        /// <summary>
        /// Written in the VALVIVEX block of ToXml, unless it is a CsszException with error code
        /// 500.
        /// </summary>
        public Exception Exception { get; set; }
        public bool OfflineMode { get; set; }
        /// <summary>
        /// Single-letter protocol state assigned by CsszTrans (S, O, F or X) or left empty; ToXml
        /// writes it only when non-empty.
        /// </summary>
        public string stavProtokolu { get; set; } = "";
        public CsszResult()
        {
        }

        /// <summary>
        /// Loads the string with XmlResolver cleared, so no external resources are resolved, then
        /// delegates to LoadResult; malformed XML makes LoadXml throw out of the constructor.
        /// </summary>
        public CsszResult(string csszOdpoved)
        {
            System.Xml.XmlDocument doc = new XmlDocument();
            try
            {
                doc.XmlResolver = null;
                doc.LoadXml(csszOdpoved);
                LoadResult(doc);
            }
            finally
            {
                doc = null;
            }
        }
        /// <summary>
        /// Parses an already loaded document without reloading it.
        /// </summary>
        public CsszResult(System.Xml.XmlDocument csszOdpoved)
        {
            LoadResult(csszOdpoved);
        }
        /// <summary>
        /// Starts from the document element, then narrows node to the actual response element.
        /// Every path read afterwards is relative to that element.
        /// </summary>
        public void LoadResult(System.Xml.XmlDocument csszOdpoved)
        {
            logger.Logger.Method(MethodBase.GetCurrentMethod());
            System.Xml.XmlNode node = csszOdpoved.DocumentElement;
            try
            {
                System.Xml.XmlNode odpoved = XmlTool.SelectSingleNode(csszOdpoved, "Result/Output/RawData");
                if (odpoved != null)
                {
                    // The first child of RawData is the response element itself.
                    node = odpoved.FirstChild;
                }
                if (odpoved == null)
                {
                    // Namespaces are stripped so that the unprefixed path Envelope/Body can match
                    // a namespaced envelope.
                    XDocument xdoc = new XDocument();
                    xdoc = XmlTool.ToXDocument(csszOdpoved);
                    XmlTool.RemoveAllNamespaces(xdoc.Root);

                    odpoved = XmlTool.ToXmlDocument(xdoc);

                    odpoved = XmlTool.SelectSingleNode((XmlDocument)odpoved, "Envelope/Body");
                    if (odpoved != null)
                    {
                        node = odpoved.FirstChild;
                    }
                    else
                    {
                        // Without a Body, the document's first child is used as the response
                        // element.
                        node = csszOdpoved.FirstChild;
                    }
                    // The only early return: no field is read, and all keep their initial values.
                    if (node == null)
                    {
                        return;
                    }
                }
            }
            catch (Exception ex1)
            {
                // A failure while locating the payload is logged, not rethrown; parsing continues
                // from whatever node held at that point, which starts as the document element.
                logger.Logger.Exception(ex1, MethodInfo.GetCurrentMethod());
            }
            // Fields are filled only when the header status element exists. Otherwise status and
            // aplikacniStatus keep default(CsszResponseStatus), and the strings stay empty.
            if (node.SelectSingleNode("OdpovedHlavicka/OdpovedInfo/Status/VysledekKod") != null)
            {
                this.statusAsString = XmlTool.SelectSingleNode(node, "OdpovedHlavicka/OdpovedInfo/Status/VysledekKod");
                // Detail sub-code and description are read only for a non-OK status.
                if (this.status != CsszResponseStatus.OK)
                {
                    this.vysledekKod = XmlTool.SelectSingleNode(node, "OdpovedHlavicka/OdpovedInfo/Status/VysledekDetail/ChybaSubKod");
                    this.vysledekPopis = XmlTool.SelectSingleNode(node, "OdpovedHlavicka/OdpovedInfo/Status/VysledekDetail/Popis");
                }

                // The application status lies beside OdpovedHlavicka, not inside it; a missing
                // VysledekKod there parses to NONE.
                this.aplikacniStatusAsString = XmlTool.SelectSingleNode(node, "AplikacniStatus/VysledekKod");
                this.aplikacniPopis = XmlTool.SelectSingleNode(node, "AplikacniStatus/VysledekDetail/Popis");

                // Errors and warnings keep their sub-code under different element names, so the
                // parsed status decides which one is read.
                if (this.aplikacniStatus == CsszResponseStatus.CHYBA)
                {
                    this.aplikacniKod = XmlTool.SelectSingleNode(node, "AplikacniStatus/VysledekDetail/ChybaSubKod");
                }
                if (this.aplikacniStatus == CsszResponseStatus.VAROVANI)
                {
                    this.aplikacniKod = XmlTool.SelectSingleNode(node, "AplikacniStatus/VysledekDetail/VarovaniSubKod");
                }

                this.jednotneEvidencniCislo = XmlTool.SelectSingleNode(node, "OdpovedHlavicka/JednotneEvidencniCislo");
                this.pozadavekId = XmlTool.SelectSingleNode(node, "OdpovedHlavicka/OdpovedInfo/PozadavekId");
                this.odpovedId = XmlTool.SelectSingleNode(node, "OdpovedHlavicka/OdpovedInfo/OdpovedId");
            }
            logger.Logger.Result(MethodBase.GetCurrentMethod());
        }
        public bool IsSuccessful
        {
            get
            {
                // Compares the parsed service status with the codes OK and VAROVANI, so a
                // warning still counts as success.
                return this.status == CsszResponseStatus.OK || this.status == CsszResponseStatus.VAROVANI;
            }
        }
        public bool NeedFillFailMessage
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Writes a VALVIVEX block with protocol and offline data, then a CSSZ block with service
        /// status, identifiers and any transport exception; the result argument is not read.
        /// </summary>
        public void ToXml(string elementName, System.Xml.XmlWriter w, CsszResult result)
        {
            w.WriteStartElement("VALVIVEX");
            w.WriteElementString("IdProtokolu", this.idProtokolu.ToString());
            if (!string.IsNullOrEmpty(this.stavProtokolu))
            {
                w.WriteElementString("StavProtokolu", this.stavProtokolu);
            }
            // OfflineMod comes from the global Globals.CsszOffline, not from this instance's
            // OfflineMode property.
            w.WriteElementString("OfflineMod", Globals.CsszOffline ? "1" : "0");
            // Exceptions with error code 500 are left out of the VALVIVEX block.
            if (this.Exception != null && (!(this.Exception is CsszException) || ((CsszException)this.Exception).errorCode != 500))
            {
                // For a CsszException with any other code, the numeric code is written before the
                // message; other exception types give only the message.
                if (this.Exception is CsszException)
                {
                    w.WriteElementString("ErrorCode", (this.Exception as CsszException).errorCode.ToString());
                }

                w.WriteStartElement("Exception");
                w.WriteElementString("Message", this.Exception.Message);
                w.WriteEndElement();

            }
            w.WriteEndElement();

            w.WriteStartElement("CSSZ");
            // HttpStatusCode carries the textual state held in HttpStatusCssz (for example Success
            // or Cancel). The numeric code appears only as an attribute on the Exception element
            // below.
            w.WriteElementString("HttpStatusCode", this.HttpStatusCssz);

            w.WriteStartElement("Result");
            // Status is written even when it is NONE, while SubKod and Popis appear only when
            // non-empty.
            w.WriteElementString("Status", this.statusAsString);
            if (!string.IsNullOrEmpty(this.vysledekKod))
            {
                w.WriteElementString("SubKod", this.vysledekKod);
            }
            if (!string.IsNullOrEmpty(this.vysledekPopis))
            {
                w.WriteElementString("Popis", this.vysledekPopis);
            }
            w.WriteEndElement();

            w.WriteStartElement("AplikacniStatus");
            w.WriteElementString("Status", this.aplikacniStatusAsString);
            if (!string.IsNullOrEmpty(this.aplikacniKod))
            {
                w.WriteElementString("SubKod", this.aplikacniKod);
            }
            if (!string.IsNullOrEmpty(aplikacniPopis))
            {
                w.WriteElementString("Popis", this.aplikacniPopis);
            }
            w.WriteEndElement();
            // Written even when empty, unlike the two identifiers below.
            w.WriteElementString("JednotneEvidecniCislo", this.jednotneEvidencniCislo);
            if (!string.IsNullOrEmpty(this.pozadavekId))
            {
                w.WriteElementString("PozadavekId", this.pozadavekId);
            }
            if (!string.IsNullOrEmpty(this.odpovedId))
            {
                w.WriteElementString("OdpovedId", this.odpovedId);
            }

            // The WebException is searched through the inner-exception chain, so a wrapped one
            // still yields its Status attribute.
            if (this.HttpStatusCsszException != null)
            {
                w.WriteStartElement("Exception");
                w.WriteAttributeString("HttpStatusCode", this.HttpStatusCsszCode.ToString());
                var webEx = GetException<System.Net.WebException>(this.HttpStatusCsszException);
                if (webEx != null)
                    w.WriteAttributeString("WebExceptionStatus", webEx.Status.ToString());
                // State repeats HttpStatusCssz, the same value written as HttpStatusCode above.
                w.WriteElementString("State", this.HttpStatusCssz.ToString());
                if (this.HttpStatusCsszException != null)
                {
                    w.WriteElementString("Message", this.HttpStatusCsszException.Message.ToString());
                    
                    // MessageDetail and OriginalMessage are each written and also logged, and only
                    // when non-empty.
                    if(!String.IsNullOrEmpty(HttpStatusCsszMessageDetail))
                    {
                        w.WriteElementString("MessageDetail", this.HttpStatusCsszMessageDetail.ToString());
                        logger.Logger.Info("MessageDetail", new logger.LoggerParams("CsszResult.ToXml", this.HttpStatusCsszMessageDetail.ToString()));
                    }
                    if (!String.IsNullOrEmpty(HttpStatusCsszOriginalMessage))
                    {
                        w.WriteElementString("OriginalMessage", this.HttpStatusCsszOriginalMessage.ToString());
                        logger.Logger.Info("OriginalMessage", new logger.LoggerParams("CsszResult.ToXml", this.HttpStatusCsszOriginalMessage.ToString()));

                    }
                }

                w.WriteEndElement();
            }

            w.WriteEndElement();
        }

        /// <summary>
        /// Walks ex and its InnerException chain, outermost first, and returns the first instance
        /// of T. For example, a CsszException wrapping a WebException yields the WebException; a
        /// null ex yields null.
        /// </summary>
        private static T GetException<T>(Exception ex) where T : Exception
        {
            for (Exception current = ex; current != null; current = current.InnerException)
            {
                T found = current as T;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
       
        /// <summary>
        /// Overload for callers with no CsszResult to pass; forwards null as the third argument.
        /// </summary>
        public void ToXml(string elementName, System.Xml.XmlWriter w)
        {
            this.ToXml(elementName, w, null);
        }
    }
}
