/*
 * Connects COM callers to the notification web service. Each public method takes XML or JSON
 * input, calls WsServices to read notifications or change their state, and returns either a status
 * or an XML reply. SavePotvrdNotifikace and NactiNoveNotifikace read their requests from IStream
 * arguments. They write the finished reply into the returnXml stream after SestavXmlProAis wraps
 * the service payload in the Result envelope. ExportPotvzenychNotifikace, Import and Confirm work
 * on Base64 or plain XML notification data, and Import and Confirm report failures as a false
 * result rather than stopping. The certificate policy given to the constructor is the class's one
 * field, and it is passed to WsServices in SavePotvrdNotifikace and ExportPotvzenychNotifikace.
 */
using valvivex.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace valvivex.eNeschopenka {
    [ComVisible(false)]
    public class BISNotifikace : IDisposable {
        #region properties

        /// <summary>
        /// Set once by the constructor and passed to WsServices. Dispose clears it, so a call made
        /// after Dispose passes null to WsServices.
        /// </summary>
        private ServerCertificatePolicy serverCertificatePolicy { get; set; }

        #endregion properties

        #region interface implementation

        public void Dispose() {
            // Only the policy reference is dropped; the class holds no other field to release.
            serverCertificatePolicy = null;
            GC.SuppressFinalize(this);
        }

        public BISNotifikace(ServerCertificatePolicy serverCertificatePolicy) {
            // Construction fails with a bare ExternalException unless BISTools.TestMode accepts
            // this instance, so no other method can be reached in that case.
            if (!BISTools.TestMode(this)) {
                throw new ExternalException();
            }
            if (serverCertificatePolicy == null) {
                // Code 10015 marks a missing argument, and every argument check in this class uses
                // it.
                throw new CsszException(10015, "Argument 'ctor.serverCertificatePolicy' is requeired.", (MethodBase)null, (Exception)null);
            }
            this.serverCertificatePolicy = serverCertificatePolicy;
        }

        ///SavePotvrdNotifikace
        public int SavePotvrdNotifikace(IStream xmlTam, IStream xmlUser, IStream returnXml) {
            if (xmlTam == null) {
                throw new CsszException(10015, "Argument 'SavePotvrdNotifikace.xmlTam' is requeired.", (MethodBase)null, (Exception)null);
            }
            if (xmlUser == null) {
                throw new CsszException(10015, "Argument 'SavePotvrdNotifikace.xmlUser' is requeired.", (MethodBase)null, (Exception)null);
            }
            if (returnXml == null) {
                throw new CsszException(10015, "Argument 'SavePotvrdNotifikace.returnXml' is requeired.", (MethodBase)null, (Exception)null);
            }
            // Both inputs are read fully as strings up front. The user XML is only echoed back in
            // the reply, while the xmlTam string is parsed for the Icpe and the notification ids.
            string xmlUserStr = StreamConventor.toString(xmlUser);
            string xmlTamStr = StreamConventor.toString(xmlTam);
            bool isSaveSuccess = true;
            XmlDocument xmlDocTam = new XmlDocument();
            string ICPE;

            try {
                xmlDocTam.LoadXml(xmlTamStr);
                // A missing or empty PozadavekData/Icpe raises AppErrorMissingIcpe inside this
                // try. The catch below therefore rewraps it as AppErrorXmlReader, keeping the
                // first exception as the inner one. Malformed XML ends in the same error.
                ICPE = xmlDocTam.SelectSingleNode("PozadavekData/Icpe")?.InnerText;
                if (string.IsNullOrEmpty(ICPE)) {
                    throw new CsszException(CsszErrors.AppErrorMissingIcpe, "(SavePtvrdNotifikace) Nepodařilo se načíst Ičpe.", (MethodBase)null);
                }
            } catch (Exception e) {
                throw new CsszException(CsszErrors.AppErrorXmlReader, "(SavePtvrdNotifikace) Nepodařilo se načíst xmlTam.", e, (MethodBase)null);
            }

            try {
                using (WsServices wsServices = new WsServices(serverCertificatePolicy)) {
                    // The ids come from the NotifikaceId children of the root element, and each
                    // one is set to state A with format xml. The loop stops at the first id the
                    // server refuses, so the ids after it stay unchanged. For example, with ids 1,
                    // 2, 3 and 2 refused, 1 is updated, 3 is never sent, and the reply reports
                    // CHYBA.
                    foreach (XmlNode item in xmlDocTam.DocumentElement.SelectNodes("NotifikaceId")) {
                        if (!wsServices.UpravNotifikace(item.InnerText, ICPE, "xml", "A")) {
                            isSaveSuccess = false;
                            break;
                        }
                    }
                }
                // The reply is written even after a refused update; only an exception skips it.
                StreamConventor.stringToIStream(returnXml, SavePotvrdNotifikaceOdpoved(xmlUserStr, xmlTamStr, isSaveSuccess));
            }
            catch (ExternalException) {
                throw;
            }
            catch (Exception e) {
                throw new CsszException(CsszErrors.VALVIVEXCommunicationFailed, "Nepodařilo se uložit notifikace na VALVIVEX Server", e, (MethodBase)null);
            }

            // Every path that does not throw returns 0, so a refused update shows only inside the
            // returned XML.
            return 0;
        }

        ///NactiNoveNotifikace
        public int NactiNoveNotifikace(IStream xmlTam, IStream xmlUser, IStream returnXml) {
            if (xmlTam == null) {
                throw new CsszException(10015, "Argument ''NactiNoveNotifikace.xmlTam' is requeired.", (MethodBase)null, (Exception)null);
            }
            if (xmlUser == null) {
                throw new CsszException(10015, "Argument 'NactiNoveNotifikace.xmlUser' is requeired.", (MethodBase)null, (Exception)null);
            }
            if (returnXml == null) {
                throw new CsszException(10015, "Argument 'NactiNoveNotifikace.returnXml' is requeired.", (MethodBase)null, (Exception)null);
            }
            string xmlTamStr = StreamConventor.toString(xmlTam);
            string xmlUserStr = StreamConventor.toString(xmlUser);

            string ICPE = string.Empty;

            // XmlNotifikace throws on malformed XML instead of returning null, so a bad request
            // leaves this method as an XmlException rather than a CsszException.
            XmlDocument _xmlTam = XmlNotifikace(xmlTamStr);

            if (_xmlTam != null) {
                ICPE = _xmlTam.SelectSingleNode("PozadavekData/Icpe").InnerText;
            } else {
                throw new CsszException(CsszErrors.AppErrorMissingIcpe, "NactiNoveNotifikace. Nelze načíst použité Ičpe.", (MethodBase)null);
            }

            XElement DataNotifikace = null;

            // This service object is created without the stored certificate policy, unlike the one
            // in SavePotvrdNotifikace.
            using (WsServices wsServices = new WsServices()) {
                // An empty id with state N asks the server for the new notifications of this Icpe.
                JObject noveNotifikace = wsServices.DejNotifikace(string.Empty, ICPE, "N");
                try {
                    if (noveNotifikace != null && noveNotifikace.SelectToken("notifikace") != null) {
                        // The envelope is built first with the item count, and each notification
                        // is then appended after CelkovyPocetZaznamu. With three items,
                        // OdpovedData holds the count 3 followed by three Notifikace elements.
                        DataNotifikace = CreateXml(noveNotifikace.SelectToken("notifikace").Count()).Root.Element("OdpovedData");

                        foreach (var item in noveNotifikace.SelectToken("notifikace")) {
                            XmlDocument doc = new XmlDocument();
                            // Each item carries its notification as an XML string in its xml
                            // field, and only the Notifikace element of that document is copied
                            // into the reply.
                            doc.LoadXml(item.SelectToken("xml").ToString());
                            XmlNode node = doc.SelectSingleNode("Notifikace");
                            DataNotifikace.Add(XElement.Parse(node.OuterXml));
                        }
                    }
                } finally {
                    noveNotifikace = null;
                }
            }
            // DataNotifikace stays null when the server returned nothing or no notifikace token,
            // and that case is reported as an empty response. An empty array still produces a
            // reply, with a count of 0.
            if (DataNotifikace != null) {
                // Passing true gives OK statuses throughout the envelope, with no error subcodes.
                StreamConventor.stringToIStream(returnXml, SestavXmlProAis(xmlUserStr, xmlTamStr, true, DataNotifikace));
            } else {
                throw new CsszException(CsszErrors.AppErrorResponseIsEmpty, "NactiNoveNotifikace. Odpověď pro klienta je prázdná.", (MethodBase)null);
            }

            return 0;

            // Builds a fixed OK response header. The time is UTC, and the request, response and
            // evidence ids are fresh GUIDs on each call rather than values from the server.
            XDocument CreateXml(int pocetZaznamu) {
                XDocument doc = new XDocument();
                try {
                    doc.Add(
                       new XElement("IkreDpnVratNotifikaceOdpoved",
                         new XElement("OdpovedHlavicka",
                           new XElement("KodSluzby", "IkreDpnVratNotifikace"),
                           new XElement("OdpovedInfo",
                             new XElement("Cas", DateTime.Now.ToUniversalTime()),
                             new XElement("Status",
                               new XElement("VysledekKod", "OK")),
                             new XElement("PozadavekId", Guid.NewGuid()),
                             new XElement("OdpovedId", Guid.NewGuid())),
                           new XElement("JednotneEvidencniCislo", Guid.NewGuid())),
                         new XElement("AplikacniStatus",
                           new XElement("VysledekKod", "OK")),
                         new XElement("OdpovedData",
                           new XElement("CelkovyPocetZaznamu", pocetZaznamu.ToString()))
                       )
                    );
                } catch (Exception e) {
                    throw new CsszException(CsszErrors.AppErrorBuildXmlResponse, "Nepodařilo se sestavit Xml služby IkreDpnVratNotifikaceOdpoved.", e, (MethodBase)null);
                }

                return doc;
            }
        }

        ///ExportPotvzenychNotifikace
        public string ExportPotvzenychNotifikace(string icpe) {
            if (string.IsNullOrEmpty(icpe)) {
                throw new CsszException(10015, "Argument 'ExportPotvrzenychNotifikace.icpe' is requeired.", (MethodBase)null, (Exception)null);
            }

            // The export document holds the Icpe followed by one NotifikaceId for each exported
            // notification.
            XDocument doc = new XDocument(
                new XElement("PozadavekData",
                new XElement("Icpe", icpe)
                )
            );
            int pocetPotvrzenychNotifikaci = 0;

            using (WsServices wsServices = new WsServices(serverCertificatePolicy)) {

                XElement poadavekData = doc.Root;
                JObject notifikaceJson;

                try {
                    // Notifications already in state E are listed without change.
                    notifikaceJson = wsServices.DejNotifikace(string.Empty, icpe, "E");
                    if (notifikaceJson != null && notifikaceJson.SelectToken("notifikace") != null) {
                        foreach (var item in notifikaceJson.SelectToken("notifikace")) {
                            poadavekData.Add(new XElement("NotifikaceId", item["notifikaceid"]?.ToString()));
                            pocetPotvrzenychNotifikaci++;
                        }
                    }

                    // Notifications in state A are listed and then moved to E, so a later export
                    // finds them in the first query; the result of each state change is not
                    // checked. With two in E and one in A, the document holds three ids and one
                    // update is sent.
                    notifikaceJson = wsServices.DejNotifikace(string.Empty, icpe, "A");
                    if (notifikaceJson != null && notifikaceJson.SelectToken("notifikace") != null) {
                        foreach (var item in notifikaceJson.SelectToken("notifikace")) {
                            poadavekData.Add(new XElement("NotifikaceId", item["notifikaceid"]?.ToString()));
                            wsServices.UpravNotifikace(item["notifikaceid"]?.ToString(), icpe, "", "E");
                            pocetPotvrzenychNotifikaci++;
                        }
                    }
                } catch (CsszException) {
                    throw;
                } catch (Exception e) {
                    throw new CsszException(CsszErrors.Unknown, e.Message, e, (MethodBase)null);
                }
            }
            // An empty string, not an empty document, signals that nothing was found. Otherwise
            // the UTF-8 declaration text is stripped from the serialized XML.
            if (pocetPotvrzenychNotifikaci > 0) {
                return XmlTool.ToXmlDocument(doc).OuterXml.ToString().Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", "");
            } else {
                return "";
            }
        }

        /// <summary>
        /// Volání pro import dat z backupu
        /// </summary>
        public bool Import(Json json) {
            if (json == null) {
                throw new CsszException(10015, "Argument 'Import.json' is requeired.", (MethodBase)null, (Exception)null);
            }

            bool result = true;
            string notifikaceid;
            string icpe;
            string xmlNotifikace;

            using (WsServices wsServices = new WsServices()) {
                // Each entry of NoveNotifikace is a Base64 string holding one Notifikace XML
                // document.
                foreach (var item in json.SelectToken("NoveNotifikace")) {
                    xmlNotifikace = Base64.Decode(item.ToString());
                    // The id is read before Icpe strips the icpe element from the text, so the XML
                    // sent to ZalozNotifikaci no longer contains that element.
                    notifikaceid = XmlNotifikace(xmlNotifikace).SelectSingleNode("Notifikace/NotifikaceId").InnerText;
                    icpe = Icpe(ref xmlNotifikace);
                    // The result of this lookup is not used; only ZalozNotifikaci decides the
                    // outcome.
                    wsServices.DejNotifikace(notifikaceid, icpe, "");

                    // A failed creation sets the result to false, but the loop continues with the
                    // remaining entries.
                    if (!wsServices.ZalozNotifikaci(notifikaceid, icpe, xmlNotifikace)) {
                        result = false;
                    };
                }
            }
            return result;
        }
        /// <summary>
        /// Volání pro potvrzení database importu
        /// </summary>
        public bool Confirm(Json json) {
            if (json == null) {
                throw new CsszException(10015, "Argument 'Confirm.json' is requeired.", (MethodBase)null, (Exception)null);
            }

            bool result = true;

            // Without a PotvrzeneNotifikace token nothing is sent and true is returned; the same
            // holds when the decoded text is empty.
            if (json.SelectToken("PotvrzeneNotifikace") != null) {
                string icpe, xmlInput;


                using (WsServices wsServices = new WsServices()) {
                    // The token holds one Base64 document in the same PozadavekData shape that
                    // ExportPotvzenychNotifikace builds.
                    xmlInput = Base64.Decode(json.SelectToken("PotvrzeneNotifikace").ToString());
                    if (!string.IsNullOrEmpty(xmlInput)) {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(xmlInput);

                        icpe = doc.SelectSingleNode("PozadavekData/Icpe")?.InnerText;
                        XmlNodeList notifikace = doc.SelectNodes("PozadavekData/NotifikaceId");
                        if (notifikace != null) {

                            foreach (XmlNode item in notifikace) {
                                // Each id is set to state P. A refusal makes the result false
                                // without stopping the loop, and an absent Icpe is passed as null.
                                if (!wsServices.UpravNotifikace(item.InnerText, icpe, "", "P")) {
                                    result = false;
                                }
                            }
                        }
                        notifikace = null;
                    }
                }
            }
            return result;
        }

        #endregion interface implementation

        /// <summary>
        /// Builds the IkreDpnPotvrdNotifikaceOdpoved body. On failure the status is CHYBA and a
        /// ChybaSubKod element is added; on success LINQ to XML skips the null, so that element is
        /// absent. The time here is local and written without an offset, unlike the UTC time in
        /// NactiNoveNotifikace.
        /// </summary>
        private string SavePotvrdNotifikaceOdpoved(string xmlUser, string xmlTam, bool isSuccesSaveVALVIVEXServer) {
            return SestavXmlProAis(xmlUser, xmlTam, isSuccesSaveVALVIVEXServer,
                new XElement("IkreDpnPotvrdNotifikaceOdpoved",
                    new XElement("OdpovedHlavicka",
                        new XElement("KodSluzby", "IkreDpnPotvrdNotifikace"),
                        new XElement("OdpovedInfo",
                            new XElement("Cas", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffffff")),
                            new XElement("Status",
                                new XElement("VysledekKod", isSuccesSaveVALVIVEXServer ? "OK" : "CHYBA"),
                                !isSuccesSaveVALVIVEXServer ? new XElement("ChybaSubKod", "Potvrzení notifikací se nepodařilo uložit na VALVIVEX Server.") : null
                            )
                        )
                    ),
                    new XElement("AplikacniStatus",
                        new XElement("VysledekKod", isSuccesSaveVALVIVEXServer ? "OK" : "CHYBA")
                    )
                )
            );
        }

        /// <summary>
        /// Wraps a service body in the Result envelope returned to the caller. The VALVIVEX part is
        /// fixed, while the CSSZ and AplikacniStatus parts follow the success flag. Input echoes
        /// the raw user XML and request XML as escaped text, and Output holds the XSD version with
        /// the body as child XML. The SOAPAction value is the same for every caller.
        /// </summary>
        private string SestavXmlProAis(string xmlUser, string xmlTam, bool isSuccesSaveVALVIVEXServer, XElement body) {

            XDocument doc = new XDocument();
            try {
                doc.Add(
                    new XElement("Result",
                        new XElement("VALVIVEX",
                            new XElement("IdProtokolu", "0"),
                            new XElement("OfflineMod", "0")),
                        new XElement("CSSZ",
                            new XElement("HttpStatusCode", "Success"),
                            new XElement("Result",
                                new XElement("Status", isSuccesSaveVALVIVEXServer ? "OK" : "CHYBA"),
                                !isSuccesSaveVALVIVEXServer ? new XElement("SubKod", "Potvrzení notifikací se nepodařilo uložit na VALVIVEX Server.") : null
                            ),
                            new XElement("AplikacniStatus",
                                new XElement("Status", isSuccesSaveVALVIVEXServer ? "OK" : "CHYBA"),
                                !isSuccesSaveVALVIVEXServer ? new XElement("SubKod", "Potvrzení notifikací se nepodařilo uložit na VALVIVEX Server.") : null,
                                !isSuccesSaveVALVIVEXServer ? new XElement("POPIS", "Potvrzení notifikací se nepodařilo uložit na VALVIVEX Server.") : null
                            )),
                        new XElement("Input",
                            new XElement("SoapHeader",
                                new XElement("SOAPAction", "IkreDpnPotvrdNotifikace")),
                            new XElement("Body-raw", xmlUser),
                            new XElement("CsszMessageFactory", xmlTam)),
                        new XElement("Output",
                            new XAttribute("ContentType", "text/xml;charset=utf-8"),
                            new XElement("Version", Globals.XsdVersion),
                            new XElement("RawData", body)
                        )
                    )
                );
            } catch (Exception e) {
                // Any error while building the document is rewrapped as AppErrorXmlBuilder with
                // its original message.
                throw new CsszException(CsszErrors.AppErrorXmlBuilder, e.Message, e, (MethodBase)null);
            }

            return XmlTool.ToXmlDocument(doc).OuterXml.ToString();
        }


        /// <summary>
        /// Parses a string into a new document. Malformed input throws XmlException, and null is
        /// never returned.
        /// </summary>
        private XmlDocument XmlNotifikace(string notifikace) {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(notifikace);
            return doc;
        }

        /// <summary>
        /// Returns the value of the lowercase Notifikace/icpe element, or an empty string when it
        /// is absent. Through the ref argument it replaces the text with the same XML minus that
        /// element, and any failure becomes AppErrorXmlReader.
        /// </summary>
        private string Icpe(ref string xmlNotifikace) {
            string result = "";
            try {
                XmlDocument doc = XmlNotifikace(xmlNotifikace);

                if (doc.SelectSingleNode("Notifikace/icpe") != null) {
                    result = doc.SelectSingleNode("Notifikace/icpe").InnerText;
                }

                doc = XmlTool.RemoveElement(doc, "/Notifikace/icpe");

                xmlNotifikace = doc.OuterXml.ToString();
            } catch (Exception e) {
                throw new CsszException(CsszErrors.AppErrorXmlReader, e.Message, e, (MethodBase)null);
            }

            return result;
        }
    }
}
