/*
 * Wraps calls to the VALVIVEX middle server behind one object. Most methods first ask
 * Globals.Core.initializeXml whether e-neschopenka is enabled, then build a JObject request and
 * send it by service name through a new WsConnectFaktory, together with serverCertificatePolicy
 * and a timeout. They then copy the connector's status into StatusCode and read fields from the
 * JSON reply. ZalozProtokol first pulls patient and client data out of a SOAP envelope by XPath.
 * Errors are mostly logged and turned into default return values; CsszException is rethrown while
 * Globals.ShowErrorRequested is false.
 */
using System;
using System.Runtime.InteropServices;
using System.Net;
using System.Reflection;
using System.Xml;

using Newtonsoft.Json.Linq;

using valvivex.eneschopenka.logger;
using StatusCode = System.Net.HttpStatusCode;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Trida servisnich metod pro volani webservice v VALVIVEX serveru
    /// </summary>
    [ComVisible(false)]
    public class WsServices : IDisposable
    {
        /// <summary>
        /// Posun status code na startovni pozici
        /// </summary>
        const StatusCode StatusCodeStart = HttpStatusCode.Created;

        /// <summary>
        /// The class keeps no connector in a field. Every method creates its own WsConnectFaktory
        /// locally, so Dispose has no field to release.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(true);
        }
		/// <summary>
		/// Timeout volani sluzby.
		/// Hodnota je v milisekundach.
		/// </summary>
		private int TimeOut { get; set; } = 15000;
		/// <summary>
		/// UCinek posledniho volani metody
		/// </summary>
		public StatusCode StatusCode { get; private set; } = StatusCode.Unauthorized;
        /// <summary>
        /// Message statuskody
        /// </summary>
        public string StatusMessage { get; set; } = "";
        /// <summary>
        /// Replaces the 15000 ms initializer with Globals.ValvivexSrvTimeout.
        /// serverCertificatePolicy stays null here and is passed as it is to every server call,
        /// unless the property is set later.
        /// </summary>
        public WsServices()
        {
            TimeOut = Globals.ValvivexSrvTimeout;
        }
        /// <param name="timeout">
        /// U vychoziho konstruktoru neni VALVIVEX timeout zadan.
        /// </param>
        public WsServices(int? timeout)
        {
            //  timeout
            if (timeout.HasValue)
            {
                // An explicit value wins and is in milliseconds. For example, new
                // WsServices(30000) makes ordinary calls wait 30000 ms and makes DejPodani wait
                // 35000 ms.
                TimeOut = timeout.Value;
            }
            else
            {
                // A null argument behaves like the default constructor and takes the global
                // setting.
                TimeOut = Globals.ValvivexSrvTimeout;
            }
        }
        /// <param name="timeout">
        /// Mohli jsme zadat pomoci konstruktoru.
        /// U vychoziho konstruktoru neni VALVIVEX timeout zadan.
        /// </param>
        public WsServices(ServerCertificatePolicy serverCertificatePolicy, int? timeout = null)
        {
            // The policy is stored before the timeout is chosen. It is handed unchanged to every
            // callWebServiceValvivexServer call this instance makes, including the notification
            // methods.
            this.serverCertificatePolicy = serverCertificatePolicy;
            //  timeout
            if (timeout.HasValue)
            {
                TimeOut = timeout.Value;
            }
            else
            {
                // Without a value, the global timeout applies, the same as with the other
                // constructors.
                TimeOut = Globals.ValvivexSrvTimeout;
            }
        }
        /// <summary>
        /// Konfiguracni trida pro valvivexServer
        /// </summary>
        public ServerCertificatePolicy serverCertificatePolicy { get; set; }
        /// <summary>
        /// Returns the inner text of the first node matching the XPath, or "" when nothing matches,
        /// so callers cannot tell a missing element from an empty one. The namespace manager must
        /// define every prefix the path uses (soapenv, urn, urn1 and urn2 in ZalozProtokol); an
        /// undefined prefix makes XPath evaluation throw.
        /// </summary>
        private static string SelectSingleNode(XmlDocument xml, string nodeName, XmlNamespaceManager ns)
        {
            string result = "";
            XmlNode node = xml.SelectSingleNode(nodeName, ns);
            if (node != null)
            {
                result = node.InnerText;
            }
            return result;
        }
        /// <summary>
        /// Kompozovaný název funkce
        /// </summary>
        private static string GetFunctionName(CsszFunctionID podani)
        {
            // Any enum value outside the eight listed cases leaves "". ZalozProtokol then inserts
            // that empty name into its XPaths and derives an empty typpodani from it.
            string result = "";
            // Each case maps a preparation id to the element name that sits under PozadavekData in
            // the envelope. For example, IkreDpnPripravPodaniHol gives PodaniHol, so paths read
            // urn:PodaniHol/urn2:Pojistenec/....
            switch (podani)
            {
                case CsszFunctionID.IkreDpnPripravPodaniRdpn1:
                    result = "PodaniRdpn1";
                    break;
                case CsszFunctionID.IkreDpnPripravPodaniRdpn3:
                    result = "PodaniRdpn3";
                    break;
                case CsszFunctionID.IkreDpnPripravPodaniPtdpn:
                    result = "PodaniPtdpn";
                    break;
                case CsszFunctionID.IkreDpnPripravPodaniHol:
                    result = "PodaniHol";
                    break;
                case CsszFunctionID.IkreDpnPripravPodaniZolusu:
                    result = "PodaniZolusu";
                    break;
                case CsszFunctionID.IkreDpnPripravPodaniZolusou:
                    result = "PodaniZolusou";
                    break;
                case CsszFunctionID.IkreDpnPripravPodaniZpnpus:
                    result = "PodaniZpnpus";
                    break;
                case CsszFunctionID.IkreDpnPripravPodaniZuspvy:
                    result = "PodaniZuspvy";
                    break;
            }
            return result;
        }
        /// <summary>
        /// Volani metody webservice FO Server. ZalozProtokol
        /// </summary>
        /// <param name="podani">
        /// enum - ciselnik CSSZ sluzeb.
        /// </param>
        /// <param name="csszServiceName"></param>
        /// <param name="xmlPodani"></param>
        /// <param name="nsManager"></param>
        /// <returns></returns>
        public int ZalozProtokol(CsszFunctionID podani, string csszServiceName, XmlDocument xmlPodani, XmlNamespaceManager nsManager, bool frontovat)
        {
            // Return values: the server's protocol id on success; -1 when the reply carries no
            // idprotokol; 0 when the feature is disabled, Core is missing, or an exception was
            // caught.
            Logger.Method(MethodBase.GetCurrentMethod());
            int result = 0;
            // A missing Core is only logged. The condition below then skips all work, and the
            // method returns 0.
            if (Globals.Core == null)
            {
                Logger.Warning(MethodBase.GetCurrentMethod(), "Není inicializována třída Core.");
            }
            // The short-circuit && keeps initializeXml from being touched when Core is null. The
            // other methods in this class read Globals.Core without this guard.
            if (Globals.Core != null && Globals.Core.initializeXml.TryGetEneschopenkaEnable())
            {
                // The connector is created outside the try block, so both catch blocks can still
                // read its StatusCode and Message after a failure.
                WsConnectFaktory srv = new WsConnectFaktory();
                try
                {
                    //  Nazev funkce dle typu sluzby
                    string functionName = GetFunctionName(podani);
                    // Rodne cislo
                    string cOsvPojistence = SelectSingleNode(xmlPodani, $"soapenv:Envelope/soapenv:Body/urn:{ csszServiceName}/urn:PozadavekData/urn:{functionName}/urn2:Pojistenec/urn2:RodneCislo", nsManager);
                    // When the birth number element is absent or empty, the date of birth is sent
                    // in the rc field instead.
                    if (cOsvPojistence == "")
                    {
                        // Datum narozeni
                        cOsvPojistence = SelectSingleNode(xmlPodani, $"soapenv:Envelope/soapenv:Body/urn:{ csszServiceName}/urn:PozadavekData/urn:{functionName}/urn2:Pojistenec/urn2:DatumNarozeni", nsManager);
                        // A parsed date is reformatted: a value shaped yyyy-MM-dd comes out as
                        // dd.MM.yyyy. Text that DateTime.TryParse rejects under the current
                        // culture is sent exactly as read.
                        DateTime datNarozeni;
                        if (cOsvPojistence != "" && DateTime.TryParse(cOsvPojistence, out datNarozeni))
                        {
                            cOsvPojistence = datNarozeni.ToString("dd.MM.yyyy");
                        }
                    }
                    // Jmeno
                    string jmeno = SelectSingleNode(xmlPodani, $"soapenv:Envelope/soapenv:Body/urn:{ csszServiceName}/urn:PozadavekData/urn:{functionName}/urn2:Pojistenec/urn2:Jmeno", nsManager);
                    // Prijmeni
                    string prijmeni = SelectSingleNode(xmlPodani, $"soapenv:Envelope/soapenv:Body/urn:{ csszServiceName}/urn:PozadavekData/urn:{functionName}/urn2:Pojistenec/urn2:Prijmeni", nsManager);
                    // Titul
                    string titul = SelectSingleNode(xmlPodani, $"soapenv:Envelope/soapenv:Body/urn:{ csszServiceName}/urn:PozadavekData/urn:{functionName}/urn2:Pojistenec/urn2:Titul", nsManager);
                    //  IDUzivatele
                    string jmenoUzivatele = SelectSingleNode(xmlPodani, $"soapenv:Envelope/soapenv:Body/urn:{ csszServiceName}/urn1:PozadavekHlavicka/urn1:KlientInfo/urn2:JmenoUzivatele", nsManager);
                    //  ICP
                    string iDICP = SelectSingleNode(xmlPodani, $"soapenv:Envelope/soapenv:Body/urn:{ csszServiceName}/urn1:PozadavekHlavicka/urn1:KlientInfo/urn2:KlientId", nsManager);
                    //  ICO
                    string iCO = SelectSingleNode(xmlPodani, $"soapenv:Envelope/soapenv:Body/urn:{ csszServiceName}/urn1:PozadavekHlavicka/urn1:KlientInfo/urn2:OrganizaceInfo/urn2:ICO", nsManager);
                    //  Opravne podani
                    string cinnost = SelectSingleNode(xmlPodani, $"soapenv:Envelope/soapenv:Body/urn:{ csszServiceName}/urn:PozadavekData/urn:{functionName}/urn2:OpravnePodani", nsManager);
                    //  Evidencni cislo vydaneho DPN
                    string cisloDPN = SelectSingleNode(xmlPodani, $"soapenv:Envelope/soapenv:Body/urn:{ csszServiceName}/urn:PozadavekData/urn:{functionName}/urn2:CisloRozhodnuti", nsManager);
                    //  Parametry
                    JObject srvPodani = new JObject(
                        new JProperty("typpodani", GetFunctionName(podani).Replace("Podani", "").ToUpper()),
                        new JProperty("cislodpn", cisloDPN),
                        new JProperty("icpe", iDICP),
                        new JProperty("ico", iCO),
                        new JProperty("rc", cOsvPojistence),
                        new JProperty("prijmeni", prijmeni),
                        new JProperty("jmeno", jmeno),
                        new JProperty("titul", titul),
                        new JProperty("lekar", jmenoUzivatele),
                        new JProperty("cinnost", cinnost),
                        new JProperty("frontovat", (frontovat ? "A": "N")),
                        new JProperty("xmlais", Base64.Encode(xmlPodani.InnerXml.ToString())
                       )
                    );
                    // The request above sends typpodani as the function name with "Podani" removed
                    // and upper-cased, so PodaniRdpn1 becomes RDPN1 and PodaniZolusou becomes
                    // ZOLUSOU. frontovat is encoded as "A" or "N", and xmlais carries the whole
                    // envelope's InnerXml in Base64.
                    JObject srvResult = new JObject();
                    // Created marks a call in progress. Once the call returns, it is overwritten
                    // with the connector's status; if the call throws, the catch blocks copy
                    // whatever the connector holds at that moment.
                    StatusCode = HttpStatusCode.Created;
                    //  Formulář nového protokolu
                    srvResult = srv.callWebServiceValvivexServer("ZalozProtokol", srvPodani, serverCertificatePolicy, TimeOut);
                    // A non-OK status is only logged. The reply is still searched for idprotokol,
                    // so an error reply usually ends in -1.
                    StatusCode = srv.StatusCode;
                    if (srv.StatusCode != HttpStatusCode.OK)
                    {
                        Logger.Warning(MethodBase.GetCurrentMethod(), "Server StatusCode not HttpStatusCode.OK", new LoggerParams("srv.Message", srv.Message));
                    }
                    //  ID zalozeneho protokolu
                    if (!JsonTool.SelectValue(srvResult, "idprotokol", out result))
                    {
                        // Choosing -1 separates "the server answered but gave no id" from the 0
                        // returned when no call was made or it failed.
                        result = -1;
                    }
                }
                catch (CsszException)
                {
                    // A CsszException is neither logged nor rethrown here. Status and message are
                    // copied from the connector, and result stays 0.
                    StatusCode = srv.StatusCode;
                    StatusMessage = srv.Message;
                }
                catch (Exception ex)
                {
                    // Other exceptions are handled like CsszException, but are additionally
                    // written to the log.
                    StatusCode = srv.StatusCode;
                    StatusMessage = srv.Message;
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                }
            }
            Logger.Result(MethodBase.GetCurrentMethod());
            return result;
        }
        /// <summary>
        /// Volani metody webservice FO Server. ZapisOdpoved
        /// </summary>
        /// <param name="uriValvivexServer"></param>
        /// <param name="idProtokol"></param>
        /// <param name="csszResult"></param>
        /// <param name="xmlCssz"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public bool ZapisOdpoved(string uriValvivexServer, int idProtokol, CsszResult csszResult, XmlDocument xmlCssz, string status)
        {
            // uriValvivexServer is only logged; it is never passed to the connector. The method
            // returns true when the feature is disabled and when the server answers non-OK. It
            // returns false only if an exception is caught.
            DateTime methodStarted = Logger.Method(MethodBase.GetCurrentMethod(), new LoggerParams("uriValvivexServer", uriValvivexServer));
            bool result = true;
            //  Pokud je Enable Options eneschopenky
            if (Globals.Core.initializeXml.TryGetEneschopenkaEnable())
            {
                try
                {
                    JObject srvRequest = new JObject();
                    // idprotokol is left out entirely for zero or negative ids, rather than being
                    // sent as 0.
                    if (idProtokol > 0)
                    {
                        srvRequest.Add(new JProperty("idprotokol", idProtokol));
                    }
                    //  IDAISUzivatel je vždy = 1
                    srvRequest.Add(new JProperty("idaisuzivatel", 1));
                    // csszevidcislo is present in every request. It holds a real value, or a fixed
                    // GUID-shaped zero string when the number is empty or no result object exists.
                    if (csszResult != null)
                    {
                        if (csszResult.jednotneEvidencniCislo != "")
                        {
                            srvRequest.Add(new JProperty("csszevidcislo", csszResult.jednotneEvidencniCislo));
                        }
                        else
                        {
                            srvRequest.Add(new JProperty("csszevidcislo", "00000000-0000-0000-0000-000000000000"));
                        }
                        // pozadavekId and odpovedId are sent only when non-empty. A null value is
                        // not "" and would therefore be added as a null property.
                        if (csszResult.pozadavekId != "")
                        {
                            srvRequest.Add(new JProperty("csszpozadavekid", csszResult.pozadavekId));
                        }
                        if (csszResult.odpovedId != "")
                        {
                            srvRequest.Add(new JProperty("csszodpovedid", csszResult.odpovedId));
                        }
                    }
                    else
                    {
                        srvRequest.Add(new JProperty("csszevidcislo", "00000000-0000-0000-0000-000000000000"));
                    }
                    //  Pridame odpoved CSSZ
                    if (xmlCssz != null)
                    {
                        // xmlcssz is added only when a response document exists, encoded in Base64
                        // from its InnerXml.
                        srvRequest.Add(new JProperty("xmlcssz", Base64.Encode(xmlCssz.InnerXml.ToString())));
                    }
                    // status is sent exactly as given by the caller, for both outcome branches.
                    srvRequest.Add(new JProperty("status", status));
                    // Only a non-null result whose status is CsszResponseStatus.OK goes to
                    // OdpovedOK. A null result, or any other status, is reported through
                    // OdpovedFAIL with the same request body.
                    if (csszResult != null && csszResult.status == CsszResponseStatus.OK)
                    {
                        Logger.Info(MethodBase.GetCurrentMethod(), "WSService.ZalozOdpoved.OdpovedOK");
                        using (WsConnectFaktory srv = new WsConnectFaktory())
                        {
                            StatusCode = HttpStatusCode.Created;
                            // The reply body is discarded; only the HTTP status is kept, in
                            // StatusCode.
                            srv.callWebServiceValvivexServer("OdpovedOK", srvRequest, serverCertificatePolicy, TimeOut);
                            StatusCode = srv.StatusCode;
                            if (srv.StatusCode != HttpStatusCode.OK)
                            {
                                Logger.Warning(MethodBase.GetCurrentMethod(), "WSService.ZalozOdpoved.ServiceError", new LoggerParams("srv.Message", srv.Message));
                            }
                        }
                    }
                    else
                    {
                        using (WsConnectFaktory srv = new WsConnectFaktory())
                        {
                            StatusCode = HttpStatusCode.Created;
                            // The failure branch uses a fixed 60000 ms instead of TimeOut. For
                            // example, with the default 15000 it waits four times longer.
                            srv.callWebServiceValvivexServer("OdpovedFAIL", srvRequest, serverCertificatePolicy, 60000);
                            StatusCode = srv.StatusCode;
                            if (srv.StatusCode != HttpStatusCode.OK)
                            {
                                Logger.Warning(MethodBase.GetCurrentMethod(), "WSService.ZalozOdpoved.ServiceError", new LoggerParams("srv.Message", srv.Message));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged, not rethrown, and are reported to the caller only
                    // through the false return value.
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                    result = false;
                }
            }
            Logger.Result(MethodBase.GetCurrentMethod(), methodStarted);
            return result;
        }
        /// <summary>
        /// Volani metody webservice FO Server. ZablokujPodani
        /// </summary>
        /// <param name="uriValvivexServer">Komunikacni adresa webovské sluzby ve FO Middle Serveru</param>
        /// <param name="idProtokol">Pořadové číslo protokolu</param>
        /// <returns></returns>
        public bool ZablokujPodani(string uriValvivexServer, int idProtokol)
        {
            // Marks a protocol as blocked by sending stav "B". The result stays true when the
            // server answers non-OK, and also when a CsszException is swallowed; only other
            // exceptions return false.
            Logger.Method(MethodBase.GetCurrentMethod(), new LoggerParams("uriValvivexServer", uriValvivexServer), new LoggerParams("idProtokol", idProtokol.ToString()));
            bool result = true;
            //  Pokud je Enable Options eneschopenky
            if (Globals.Core.initializeXml.TryGetEneschopenkaEnable())
            {
                try
                {
                    JObject srvRequest = new JObject(
                        new JProperty("idprotokol", idProtokol),
                        new JProperty("stav", "B")
                        //  stav = A (AKTIVNI), F (ODESLANO), E (CHSKONCIL CHYBOU), B (ZAOLOKOVANY/SMAZANY)
                    );

                    // The full request JSON is logged before sending, so a blocked id can be
                    // traced in the log.
                    Logger.Info(MethodBase.GetCurrentMethod(), "WSService.ZablokujPodani.requestJson",
                        new LoggerParams("jsonRequest", srvRequest.ToString())
                    );
                    using (WsConnectFaktory srv = new WsConnectFaktory())
                    {
                        StatusCode = HttpStatusCode.Created;
                        // The reply body is ignored; success is judged only through StatusCode.
                        srv.callWebServiceValvivexServer("ZablokujPodani", srvRequest, serverCertificatePolicy, TimeOut);
                        StatusCode = srv.StatusCode;
                        if (srv.StatusCode != HttpStatusCode.OK)
                        {
                            Logger.Warning(MethodBase.GetCurrentMethod(), "WSService.ZablokujPodani.ServiceError", new LoggerParams("srv.Message", srv.Message));
                        }
                    }
                }
                catch (CsszException)
                {
                    // BadRequest replaces whatever status the connector held. While
                    // Globals.ShowErrorRequested is false the exception propagates; otherwise the
                    // method returns true.
                    StatusCode = HttpStatusCode.BadRequest;
                    if (!Globals.ShowErrorRequested) { throw; }
                }
                catch (Exception ex)
                {
                    // Other exceptions are logged and give false, with StatusCode set to
                    // BadRequest.
                    StatusCode = HttpStatusCode.BadRequest;
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                    result = false;
                }
            }
            Logger.Result(MethodBase.GetCurrentMethod(), new LoggerParams("return", result.ToString()));
            return result;
        }
        /// <summary>
        /// Volani metody webservice FO Server. PocetNeodeslanych
        /// Vrací počet protokolů, které nejsou odeslány do CSSZ.
        /// </summary>
        /// <param name="uriValvivexServer">Komunikacni adresa webovské sluzby ve FO Middle Serveru</param>
        /// <returns>
        /// Pocet
        /// </returns>
        public int PocetNeodeslanych(string uriValvivexServer)
        {
            DateTime methodStarted = Logger.Method(MethodBase.GetCurrentMethod());
            // Returns 0 when the feature is disabled or an exception is swallowed. Otherwise it
            // returns the pocetneodeslanych value from the reply.
            int result = 0;
            //  Pokud je Enable Options eneschopenky
            if (Globals.Core.initializeXml.TryGetEneschopenkaEnable())
            {
                try
                {
                    JObject srvRequest = new JObject();
                    JObject srvResult = new JObject();
                    using (WsConnectFaktory srv = new WsConnectFaktory())
                    {
                        StatusCode = HttpStatusCode.Created;
                        srvResult = srv.callWebServiceValvivexServer("PocetNeodeslanych", srvRequest, serverCertificatePolicy, TimeOut);
                        StatusCode = srv.StatusCode;
                        if (srv.StatusCode != HttpStatusCode.OK)
                        {
                            Logger.Warning(MethodBase.GetCurrentMethod(), "WSService.PocetNeodeslanych.ServiceError", new LoggerParams("srv.Message", srv.Message));
                        }
                        // The count is read even after a non-OK status. result is an out argument,
                        // so after a failed lookup it holds whatever JsonTool.SelectValue assigns,
                        // not necessarily 0.
                        JsonTool.SelectValue(srvResult, "pocetneodeslanych", out result);
                    }
                }
                catch (CsszException)
                {
                    // CsszException propagates while ShowErrorRequested is false. Otherwise 0 is
                    // returned together with BadRequest.
                    StatusCode = HttpStatusCode.BadRequest;
                    if (!Globals.ShowErrorRequested) { throw; }
                }
                catch (Exception ex)
                {
                    StatusCode = HttpStatusCode.BadRequest;
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                }
            }
            Logger.Result(MethodBase.GetCurrentMethod(), methodStarted, new LoggerParams("return", result.ToString()));
            return result;
        }
        /// <summary>
        /// Volani metody webservice FO Server. PocetZablokovanych.
        /// </summary>
        /// <returns>
        /// Pocet
        /// </returns>
        public int PocetZablokovanych(string uriValvivexServer)
        {
            DateTime methodStarted = Logger.Method(MethodBase.GetCurrentMethod(), new LoggerParams("uriValvivexServer", uriValvivexServer));
            // -1 survives only when the feature is disabled or an exception occurs before the
            // read. Once SelectValue runs, the out argument overwrites it.
            int result = -1;
            //  Pokud je Enable Options eneschopenky
            if (Globals.Core.initializeXml.TryGetEneschopenkaEnable())
            {
                try
                {
                    JObject srvRequest = new JObject();
                    JObject srvResult = new JObject();
                    using (WsConnectFaktory srv = new WsConnectFaktory())
                    {
                        StatusCode = HttpStatusCode.Created;
                        srvResult = srv.callWebServiceValvivexServer("PocetZablokovanych", srvRequest, serverCertificatePolicy, TimeOut);
                        StatusCode = srv.StatusCode;
                        if (srv.StatusCode != HttpStatusCode.OK)
                        {
                            Logger.Warning(MethodBase.GetCurrentMethod(), "WSService.PocetZablokovanych.ServiceError", new LoggerParams("srv.Message", srv.Message));
                        }
                    }
                    // The reply object is read after the connector's using block has ended; the
                    // JObject itself stays usable.
                    JsonTool.SelectValue(srvResult, "pocetzablokovanych", out result);
                }
                catch (CsszException)
                {
                    StatusCode = HttpStatusCode.BadRequest;
                    if (!Globals.ShowErrorRequested) { throw; }
                }
                catch (Exception ex)
                {
                    // This catch leaves StatusCode untouched. If the call itself threw, StatusCode
                    // therefore still reads Created, and the method returns -1.
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                }
            }
            Logger.Result(MethodBase.GetCurrentMethod(), methodStarted, new LoggerParams("return", result.ToString()));
            return result;
        }
        /// <summary>
        /// Volani metody webservice FO Server. PosledniOdeslani.
        /// </summary>
        /// <param name="uriValvivexServer">Komunikacni adresa webovské sluzby ve FO Middle Serveru</param>
        /// <returns></returns>
        public DateTime PosledniOdeslani(string uriValvivexServer)
        {
            DateTime methodStarted = Logger.Method(MethodBase.GetCurrentMethod(), new LoggerParams("uriValvivexServer", uriValvivexServer));

            // 1.1.1900 is returned when the feature is disabled, when the server answers non-OK,
            // or when an exception is swallowed. DateTime.Parse interprets this text with the
            // current culture.
            DateTime result = DateTime.Parse("1.1.1900");
            //  Pokud je Enable Options eneschopenky
            if (Globals.Core.initializeXml.TryGetEneschopenkaEnable())
            {
                try
                {
                    JObject srvRequest = new JObject();
                    JObject srvResult = new JObject();
                    using (WsConnectFaktory srv = new WsConnectFaktory())
                    {
                        StatusCode = HttpStatusCode.Created;
                        srvResult = srv.callWebServiceValvivexServer("PosledniOdeslani", srvRequest, serverCertificatePolicy, TimeOut);
                        StatusCode = srv.StatusCode;
                        // The timestamp is read only from an OK reply. The response JSON and the
                        // connector message are logged first.
                        if (srv.StatusCode == HttpStatusCode.OK)
                        {
                            Logger.Info(MethodBase.GetCurrentMethod(), "WSService.PosledniOdeslani.responseJson",
                                new LoggerParams("jsonResponse", srvResult?.ToString()),
                                new LoggerParams("srv.Message", srv.Message)
                            );
                            JsonTool.SelectValue(srvResult, "casovaznacka", out result);
                        }
                        else
                        {
                            Logger.Warning(MethodBase.GetCurrentMethod(), "WSService.PosledniOdeslani.ServiceError", new LoggerParams("srv.Message", srv.Message));
                        }
                    }
                }
                catch (CsszException)
                {
                    StatusCode = HttpStatusCode.BadRequest;
                    if (!Globals.ShowErrorRequested) { throw; }
                }
                catch (Exception ex)
                {
                    // Unlike the other readers, this method also rethrows ordinary exceptions when
                    // ShowErrorRequested is false, after logging them.
                    StatusCode = HttpStatusCode.BadRequest;
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                    if (!Globals.ShowErrorRequested) { throw; }
                }
            }
            Logger.Result(MethodBase.GetCurrentMethod(), methodStarted, new LoggerParams("return", result.ToString()));
            return result;
        }
        /// <summary>
        /// Vraci plnou verzi FO Server
        /// </summary>
        /// <param name="uriValvivexServer"></param>
        public string WarFullVersion(string uriValvivexServer)
        {
            // Sends the KeepAlive service with the regular TimeOut and returns its "verze" text
            // unchanged. It returns "" when the feature is disabled, the status is not OK, the
            // field is missing, or an exception was caught. No Logger.Method entry is written.
            string result = "";
            if (Globals.Core.initializeXml.TryGetEneschopenkaEnable())
            {
                try
                {
                    JObject srvRequest = new JObject();
                    JObject srvResult = new JObject();
                    using (WsConnectFaktory srv = new WsConnectFaktory())
                    {
                        StatusCode = HttpStatusCode.Created;
                        srvResult = srv.callWebServiceValvivexServer("KeepAlive", srvRequest, serverCertificatePolicy, TimeOut);
                        StatusCode = srv.StatusCode;
                        if (srv.StatusCode == HttpStatusCode.OK)
                        {
                            // A failed lookup leaves result as "", whatever data holds.
                            if (JsonTool.SelectValue(srvResult, "verze", out string data))
                            {
                                result = data;
                            }
                        }
                        else
                        {
                            Logger.Warning(MethodBase.GetCurrentMethod(), "WSService.WarFullVersion.ServiceError", new LoggerParams("srv.Message", srv.Message));
                        }
                    }
                }
                catch (CsszException)
                {
                    // The CsszException is swallowed unconditionally here, unlike in the counting
                    // methods.
                    StatusCode = HttpStatusCode.BadRequest;
                }
                catch (Exception ex)
                {
                    StatusCode = HttpStatusCode.BadRequest;
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                }
            }
            return result;
        }
        /// <summary>
        /// Vraci maly integer, odpovidajici verzi webUI
        /// </summary>
        /// <param name="uriValvivexServer"></param>
        public int WarVersion(string uriValvivexServer)
        {
            int result = 0;
            DateTime methodStarted = Logger.Method(MethodBase.GetCurrentMethod(), new LoggerParams("uriValvivexServer", uriValvivexServer));
            if (Globals.Core.initializeXml.TryGetEneschopenkaEnable())
            {
                try
                {
                    JObject srvRequest = new JObject();
                    JObject srvResult = new JObject();
                    using (WsConnectFaktory srv = new WsConnectFaktory())
                    {
                        StatusCode = HttpStatusCode.Created;
                        srvResult = srv.callWebServiceValvivexServer("KeepAlive", srvRequest, serverCertificatePolicy, TimeOut);
                        StatusCode = srv.StatusCode;
                        if (srv.StatusCode == HttpStatusCode.OK)
                        {
                            if (JsonTool.SelectValue(srvResult, "verze", out string data))
                            {
                                // Only the part before the first dot counts. "1.2.3" gives
                                // posTecka 1, Substring "1" and result 1. "12" has no dot, so it
                                // gives 0. ".5" gives an empty prefix, which fails to parse and
                                // gives 0.
                                int posTecka = data.IndexOf(".");
                                // When TryParse fails it has already written 0 to result, and the
                                // assignment below restates that.
                                if (posTecka <= -1 || !int.TryParse(data.Substring(0, posTecka), out result))
                                {
                                    result = 0;
                                }
                            }
                        }
                        else
                        {
                            Logger.Warning(MethodBase.GetCurrentMethod(), "WSService.WarVersion.ServiceError", new LoggerParams("srv.Message", srv.Message));
                        }
                    }
                }
                catch (CsszException)
                {
                    // Version errors never propagate, so callers always receive an int, with 0
                    // meaning unknown.
                    StatusCode = HttpStatusCode.BadRequest;
                }
                catch (Exception ex)
                {
                    StatusCode = HttpStatusCode.BadRequest;
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                }
            }
            Logger.Result(MethodBase.GetCurrentMethod(), methodStarted, new LoggerParams("return", result.ToString()));
            return result;
        }
        /// <summary>
        /// Volani metody webservice FO Server. KeepAlive.
        /// </summary>
        /// <param name="uriValvivexServer"></param>
        /// <returns></returns>
        public bool KeepAlive(string uriValvivexServer)
        {
            // This overload discards the server time and returns only the reachability flag.
            return KeepAlive(uriValvivexServer, out DateTime datumOdeslani);
        }
        /// <summary>
        /// Volani metody webservice FO Server. KeepAlive. Cas serveru
        /// </summary>
        /// <param name="uriValvivexServer"></param>
        /// <returns></returns>
        public bool KeepAlive(string uriValvivexServer, out DateTime serverDateTime)
        {
            // Returns true only when the server answers OK. It uses a fixed 2000 ms timeout
            // regardless of TimeOut, so it gives up sooner than the other calls.
            DateTime methodStarted = Logger.Method(MethodBase.GetCurrentMethod(), new LoggerParams("uriValvivexServer", uriValvivexServer));
            bool result = false;
            // The out parameter must be assigned on every path, so it gets the 1.1.1900 value
            // before any early exit.
            serverDateTime = DateTime.Parse("1.1.1900");
            //  Pokud je Enable Options eneschopenky
            if (Globals.Core.initializeXml.TryGetEneschopenkaEnable())
            {
                try
                {
                    JObject srvRequest = new JObject();
                    JObject srvResult = new JObject();
                    using (WsConnectFaktory srv = new WsConnectFaktory())
                    {
                        StatusCode = HttpStatusCode.Created;
                        srvResult = srv.callWebServiceValvivexServer("KeepAlive", srvRequest, serverCertificatePolicy, 2000);
                        StatusCode = srv.StatusCode;
                        if (srv.StatusCode == HttpStatusCode.OK)
                        {
                            // Success is set even when the reply has no casovaznacka. In that case
                            // serverDateTime holds whatever SelectValue assigned.
                            JsonTool.SelectValue(srvResult, "casovaznacka", out serverDateTime);
                            result = true;
                        }
                        else
                        {
                            Logger.Warning(MethodBase.GetCurrentMethod(), "WSService.KeepAlive.ServiceError", new LoggerParams("srv.Message", srv.Message));
                        }
                    }
                }
                catch (CsszException)
                {
                    // Errors of either kind only yield false with BadRequest; nothing is rethrown
                    // from KeepAlive.
                    StatusCode = HttpStatusCode.BadRequest;
                }
                catch (Exception ex)
                {
                    StatusCode = HttpStatusCode.BadRequest;
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                }
            }
            Logger.Result(MethodBase.GetCurrentMethod(), methodStarted, new LoggerParams("return", result.ToString()));
            return result;
        }
        /// <summary>
        /// Volani metody webservice FO Server. DejPodani.
        /// </summary>
        /// <param name="idProtokol"></param>
        /// <param name="isViewOnly">v nahl. ulozi do disk, jinak jen vrati</param>
        /// <param name="isExport">jen pdf, neni potreba dat s odpovedi</param>
        /// <returns></returns>
        public JObject DejPodani(int idProtokol, bool isViewOnly = true, bool isExport = false)
        {
            // The returned object is the server reply. On failure it is an empty object carrying
            // an internalError property, and it is empty with no property when the feature is
            // disabled.
            DateTime methodStarted = Logger.Method(MethodBase.GetCurrentMethod(),
                new LoggerParams("idProtokol", idProtokol.ToString()),
                new LoggerParams("isViewOnly", isViewOnly.ToString()),
                new LoggerParams("isExport", isExport.ToString())
            );
            JObject result = new JObject();
            //  Pokud je Enable Options eneschopenky
            if (Globals.Core.initializeXml.TryGetEneschopenkaEnable())
            {
                try
                {
                    // JSON request
                    JObject srvRequest = new JObject(
                        new JProperty("idprotokol", idProtokol),
                        new JProperty("isviewonly", isViewOnly ? "true" : "false"),
                        new JProperty("isbisonly", isExport ? "true" : "false")
                    );

                    using (WsConnectFaktory srv = new WsConnectFaktory())
                    {
                        StatusCode = HttpStatusCode.Created;
                        // The wait is five seconds longer than the regular timeout; for example,
                        // 15000 becomes 20000 ms.
                        result = srv.callWebServiceValvivexServer("DejPodani", srvRequest, serverCertificatePolicy, TimeOut + 5000);
                        StatusCode = srv.StatusCode;
                        if (srv.StatusCode != HttpStatusCode.OK)
                        {
                            Logger.Warning(MethodBase.GetCurrentMethod(), "WSService.DejPodani.ServiceError", new LoggerParams("srv.Message", srv.Message));
                        }
                    }
                }
                catch (CsszException ex)
                {
                    StatusCode = HttpStatusCode.BadRequest;
                    // internalError is added before the rethrow. When the exception propagates,
                    // the caller never sees this object, so the property matters only when
                    // ShowErrorRequested is true.
                    result.Add(new JProperty("internalError", ex.Message));
                    if (!Globals.ShowErrorRequested) { throw; }
                }
                catch (Exception ex)
                {
                    StatusCode = HttpStatusCode.BadRequest;
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                    // Ordinary exceptions are swallowed and reported only through internalError
                    // and BadRequest.
                    result.Add(new JProperty("internalError", ex.Message));
                }
            }
            Logger.Result(MethodBase.GetCurrentMethod(), methodStarted, new LoggerParams("return", result.ToString()));
            return result;
        }
        /// <summary>
        /// Volani metody webservice. DejSeznam.
        /// </summary>
        /// <param name="uriValvivexServer">Komunikacni adresa webovské sluzby ve FO Middle Serveru</param>
        /// <param name="userId">Identifikátor uzivatele</param>
        /// <param name="idProtokol">Identifikátor tiskového protokolu</param>
        /// <param name="cisloDpn">Číslo dočasné pracovní neschopnosti (pokud je dáno, pak nevracet protokoly jiných)</param>
        /// <param name="typPodani">Dekomponovaný zkrácený název typu podání</param>
        /// <param name="ico">Identifikátor IČO organizace</param>
        /// <param name="icpe">Identifikátor IČP organizace</param>
        /// <param name="stav">Identifikátor stavu protokolu (default == "" - vše)</param>
        /// <param name="csszEvidencniCislo">Jednoznačné evidenční číslo</param>
        /// <param name="rc">Rodné číslo</param>
        /// <param name="datumod">Datum od (dpn_evid_datum)</param>
        /// <param name="datumdo">Datum do</param>
        public JObject DejSeznamAsJObject(
            string uriValvivexServer, int userId, int idProtokol, 
            string cisloDpn, string typPodani, 
            string ico, string icpe,
            string stav, string csszEvidencniCislo,
            string rc, DateTime datumod,
            DateTime datumdo, string frontovat = ""
        )
        {
            DateTime methodStarted = Logger.Method(MethodBase.GetCurrentMethod(),
                new LoggerParams("uriValvivexServer", uriValvivexServer),
                new LoggerParams("userId", userId.ToString()),
                new LoggerParams("idProtokol", idProtokol.ToString()),
                new LoggerParams("cisloDpn", cisloDpn),
                new LoggerParams("typPodani", typPodani),
                new LoggerParams("ico", ico),
                new LoggerParams("icpe", icpe),
                new LoggerParams("stav", stav),
                new LoggerParams("csszEvidencniCislo", csszEvidencniCislo),
                new LoggerParams("rc", rc),
                new LoggerParams("frontovat", frontovat),
                new LoggerParams("datumod", datumod.ToString()),
                new LoggerParams("datumdo", datumdo.ToString())
            );
            // Starts as null and stays null when the feature is disabled or an exception is
            // swallowed. Callers such as DejSeznamAsObject receive that null.
            JObject result = null;
            //  Pokud je Enable Options eneschopenky
            if (Globals.Core.initializeXml.TryGetEneschopenkaEnable())
            {
                try
                {
                    // filterStarted times only the filter building, which is reported through
                    // Logger.Interval as "BuildFilter".
                    DateTime filterStarted = DateTime.Now;
                    DateTime minDate = DateTime.Parse("1.1.1900").Date;
                    JObject filtr = new JObject();
                    // Only positive user ids filter. idProtokol below is sent for any nonzero
                    // value, negative ones included.
                    if (userId > 0)
                    {
                        filtr.Add(new JProperty("idaisuzivatel", userId));
                    }
                    if (idProtokol != 0)
                    {
                        filtr.Add(new JProperty("idprotokol", idProtokol));
                    }
                    // Empty or null strings add no key, so an all-default call sends an empty
                    // filter to the server.
                    if (!string.IsNullOrEmpty(cisloDpn))
                    {
                        filtr.Add(new JProperty("cislodpn", cisloDpn));
                    }
                    if (!string.IsNullOrEmpty(typPodani))
                    {
                        filtr.Add(new JProperty("typpodani", typPodani));
                    }
                    if (!string.IsNullOrEmpty(ico))
                    {
                        filtr.Add(new JProperty("ico", ico));
                    }
                    if (!string.IsNullOrEmpty(icpe))
                    {
                        filtr.Add(new JProperty("icpe", icpe));
                    }
                    if (!string.IsNullOrEmpty(stav))
                    {
                        filtr.Add(new JProperty("stav", stav));
                    }
                    if (!string.IsNullOrEmpty(csszEvidencniCislo))
                    {
                        filtr.Add(new JProperty("csszevidcislo", csszEvidencniCislo));
                    }
                    if (!string.IsNullOrEmpty(rc))
                    {
                        filtr.Add(new JProperty("rc", rc));
                    }
                    // Both bounds are sent together or not at all, as yyyy-MM-dd, comparing dates
                    // without time. datumod at 1.1.1900, or later than datumdo, drops the date
                    // filter entirely; an equal datumod and datumdo filters that single day.
                    if (datumod.Date > minDate && datumod.Date <= datumdo.Date)
                    {
                        filtr.Add(new JProperty("datumod", datumod.ToString("yyyy-MM-dd")));
                        filtr.Add(new JProperty("datumdo", datumdo.ToString("yyyy-MM-dd")));
                    }
                    if (!string.IsNullOrEmpty(frontovat))
                    {
                        filtr.Add(new JProperty("frontovat", frontovat));
                    }
                    Logger.Interval(filterStarted, "BuildFilter");
                    // The JObject overload performs the call, with its own 60000 ms timeout and
                    // error handling.
                    result = DejSeznamAsJObject(uriValvivexServer, filtr);
                }
                catch (CsszException)
                {
                    // Reached only when the inner overload rethrew, which it does while
                    // ShowErrorRequested is false. The exception is then rethrown again here.
                    StatusCode = HttpStatusCode.BadRequest;
                    if (!Globals.ShowErrorRequested) { throw; }
                }
                catch (Exception ex)
                {
                    StatusCode = HttpStatusCode.BadRequest;
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                }
            }
            Logger.Result(MethodBase.GetCurrentMethod(), methodStarted, new LoggerParams("return", result?.ToString()));
            return result;
        }
        /// <summary>
        /// Volani metody webservice FO Server. DejSeznam.
        /// Rad nevolat primo vyvojar, volej preddefinovany DejSeznam
        /// </summary>
        /// <param name="uriValvivexServer"></param>
        /// <param name="jsonFiltr"></param>
        /// <returns></returns>
        public JObject DejSeznamAsJObject(string uriValvivexServer, string jsonFiltr)
        {
            // Returns an empty object when the feature is disabled. On a parse or call error it
            // returns an object with internalError.
            JObject result = new JObject();
            //  Pokud je Enable Options eneschopenky
            if (Globals.Core.initializeXml.TryGetEneschopenkaEnable())
            {
                try
                {
                    // Malformed JSON text makes JObject.Parse throw. The generic catch turns that
                    // into an internalError property instead of an exception.
                    JObject jFiltr = JObject.Parse(jsonFiltr);
                    result = DejSeznamAsJObject(uriValvivexServer, jFiltr);
                }
                catch (CsszException)
                {
                    StatusCode = HttpStatusCode.BadRequest;
                    // This overload rethrows CsszException regardless of ShowErrorRequested. The
                    // inner call, however, already swallows it when ShowErrorRequested is true.
                    throw;
                }
                catch (Exception ex)
                {
                    StatusCode = HttpStatusCode.BadRequest;
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                    result.Add(new JProperty("internalError", ex.Message));
                }
            }
            return result;
        }
        /// <summary>
        /// Volání metody webservice FO Server. DejSeznam.
        /// </summary>
        /// <param name="uriValvivexServer">Komunikacni adresa webovské sluzby ve FO Middle Serveru</param>
        /// <param name="jsonFiltr">
        /// Filtr dle názvu parametru (např. cislodpn, icpe).
        /// </param>
        /// <returns>JSON</returns>
        public JObject DejSeznamAsJObject(string uriValvivexServer, JObject jsonFiltr)
        {
            // Only the start time is captured; there is no Logger.Method entry, but Logger.Result
            // still reports the elapsed time and the reply.
            DateTime methodStarted = DateTime.Now;
            JObject result = new JObject();
            //  Pokud je Enable Options eneschopenky
            if (Globals.Core.initializeXml.TryGetEneschopenkaEnable())
            {
                try
                {
                    using (WsConnectFaktory srv = new WsConnectFaktory())
                    {
                        StatusCode = HttpStatusCode.Created;
                        // The filter object is sent unchanged as the request body, with a fixed
                        // 60000 ms timeout. The server's reply replaces the empty result.
                        result = srv.callWebServiceValvivexServer("DejSeznam", jsonFiltr, serverCertificatePolicy, 60000);
                        StatusCode = srv.StatusCode;
                        if (srv.StatusCode != HttpStatusCode.OK)
                        {
                            Logger.Warning(MethodBase.GetCurrentMethod(), "WSService.DejSeznamAsJObject.ServiceError", new LoggerParams("srv.Message", srv.Message));
                        }
                    }
                }
                catch (CsszException ex)
                {
                    StatusCode = HttpStatusCode.BadRequest;
                    // internalError is added to the empty initial object, because the reply was
                    // never assigned when the call threw.
                    result.Add(new JProperty("internalError", ex.Message));
                    if (!Globals.ShowErrorRequested) { throw; }
                }
                catch (Exception ex)
                {
                    StatusCode = HttpStatusCode.BadRequest;
                    Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                    result.Add(new JProperty("internalError", ex.Message));
                }
            }
            Logger.Result(MethodBase.GetCurrentMethod(), methodStarted, new LoggerParams("return", result.ToString()));
            return result;
        }
        /// <summary>
        /// Volání metody webservice FO Server. DejSeznam.
        /// </summary>
        /// <param name="uriValvivexServer"></param>
        /// <param name="userId"></param>
        /// <param name="idProtokol"></param>
        /// <param name="cisloDpn"></param>
        /// <param name="typPodani"></param>
        /// <param name="csszEvidencniCislo"></param>
        /// <param name="rc"></param>
        /// <param name="datumod"></param>
        /// <param name="datumdo"></param>
        /// <returns></returns>
        public SeznamProtokolu DejSeznamAsObject(
            string uriValvivexServer, int userId, int idProtokol,
            string cisloDpn, string typPodani,
            string ico, string icpe,
            string stav, string csszEvidencniCislo,
            string rc, DateTime datumod,
            DateTime datumdo, string frontovat = ""
        )
        {
            // Returns an empty SeznamProtokolu when the feature is disabled or a CsszException is
            // swallowed, and null when readFromJson reports failure.
            SeznamProtokolu result = new SeznamProtokolu();
            if (Globals.Core.initializeXml.TryGetEneschopenkaEnable())
            {
                //  Pokud je Enable Options eneschopenky
                try
                {
                    // readFromJson receives the reply of the JObject overload, which is null when
                    // that method swallowed an error.
                    if (!result.readFromJson(DejSeznamAsJObject(
                        uriValvivexServer, userId, idProtokol,
                        cisloDpn, typPodani, ico, icpe,
                        stav, csszEvidencniCislo, rc, datumod,
                        datumdo, frontovat)))
                    {
                        result = null;
                    }
                }
                catch (CsszException)
                {
                    // Only CsszException is caught here; any other exception from readFromJson
                    // reaches the caller.
                    if (!Globals.ShowErrorRequested) { throw; }
                }
            }
            return result;
        }

        /// <summary>
        /// Zaklada notifikaci
        /// </summary>
        public bool ZalozNotifikaci(string idNotifikace, string icpe, string body)
        {
            // No feature check is made here, so the notification is sent even when e-neschopenka
            // is disabled.
            bool result = true;
            using (WsConnectFaktory srv = new WsConnectFaktory())
            {
                // The request is built inside the using block but outside the try, so an exception
                // from Base64.Encode reaches the caller.
                JObject srvRequest = new JObject(
                    new JProperty("notifikaceid", idNotifikace),
                    new JProperty("icpe", icpe),
                    new JProperty("xml", Base64.Encode(body))
                );
                try
                {
                    // Success means the reply has exactly one property. For example, a reply with
                    // one id field gives true, while an empty reply or one with two fields gives
                    // false.
                    result = (srv.callWebServiceValvivexServer("ZalozNotifikaceBIS", srvRequest, serverCertificatePolicy, 60000).Count == 1);
                }
                catch (Exception)
                {
                    // Any exception from the call becomes false, with nothing logged and
                    // StatusCode left at its previous value.
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// Uprav jiz existujici notifikaci
        /// </summary>
        public bool UpravNotifikace(string idNotifikace, string icpe, string body, string stav)
        {
            bool result = true;
            // On databases below version 4, the method throws ExternalException before building
            // any request.
            if(Globals.DbVersion < 4)
            {
                throw new ExternalException();
            }
            using (WsConnectFaktory srv = new WsConnectFaktory())
            {
                JObject srvRequest = new JObject();
                srvRequest.Add(new JProperty("notifikaceid", idNotifikace));
                srvRequest.Add(new JProperty("icpe", icpe));
                // body and stav are optional. Null or whitespace values add no key, so only
                // notifikaceid and icpe are then sent.
                if (!string.IsNullOrWhiteSpace(body)) {
                    srvRequest.Add(new JProperty("xml", Base64.Encode(body)));
                }
                if (!string.IsNullOrWhiteSpace(stav))
                {
                    srvRequest.Add(new JProperty("stav", stav));
                }
                try 
                {
                    // An empty reply counts as success; any reply with at least one property turns
                    // the result to false.
                    if (srv.callWebServiceValvivexServer("UpravNotifikaceBIS", srvRequest, serverCertificatePolicy, 60000).Count > 0)
                    {
                        result = false;
                    }
                }
                catch (Exception)
                {
                    // Exceptions are swallowed without logging and give false.
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Vraci vsechny/konkretni notifikace pro PN
        /// </summary>
        public JObject DejNotifikace(string idNotifikace = "", string icpe = "", string stav = "")
        {
            // No feature check, no try block and no logging. Connector exceptions go straight to
            // the caller, and no StatusCode is recorded.
            JObject result = null;
            JObject srvRequest = new JObject();
            // Each filter is sent only when non-blank, so a call with no arguments sends an empty
            // request, meaning no filter.
            if (!string.IsNullOrWhiteSpace(idNotifikace))
            {
                srvRequest.Add(new JProperty("notifikaceid", idNotifikace));
            }
            if (!string.IsNullOrWhiteSpace(icpe))
            {
                srvRequest.Add(new JProperty("icpe", icpe));
            }
            if (!string.IsNullOrWhiteSpace(stav))
            {
                srvRequest.Add(new JProperty("stav", stav));
            }
            using (WsConnectFaktory srv = new WsConnectFaktory())
            {
                // The server reply is returned as received. The 60000 ms timeout is fixed here, as
                // in the other notification calls.
                result = srv.callWebServiceValvivexServer("DejNotifikaceBIS", srvRequest, serverCertificatePolicy, 60000);
            }
            return result;
        }
    }
}
