/*
 * Runs one pass of a background queue that resends pending eNeschopenka notices to ČSSZ. Loop
 * first tries to leave CSSZ offline mode with a test call, then checks the valvivex server with
 * KeepAlive, and only when both are reachable calls CheckPodani for notices in state F and then S.
 * CheckPodani fetches each state's list through NeodeslanePodani and passes each protocol to
 * SendPodani. SendPodani loads the full notice with PodaniHandler, applies the history and
 * resend-interval checks and sends it through CsszTransaction. Running and QueueLastLoop copy
 * their values into Globals, and the shared userXml is changed during sends.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using valvivex.eneschopenka.logger;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Fronta pro zpracování Eneschopenek.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Fronta : IDisposable
    {
        /// <summary>
        /// Priznak, zda thread queue spina a dava vlastni pozadavky.
        /// </summary>
        private bool _running;

        /// <summary>
        /// Priznak, zda thread queue spina a dava vlastni pozadavky.
        /// Hodnota je mezi globalnimi objekty.
        /// </summary>
        public bool Running
        {
            get => _running;
            set
            {
                // Writes go to both the field and Globals.QueueRunning, so code reading the global
                // sees the same flag, while reads use only the field.
                _running = value;
                Globals.QueueRunning = value;
            }
        }

        /// <summary>
        /// Priznak behu.
        /// </summary>
        public bool running { get; set; }

        /// <summary>
        /// Čas posledního cyklu.
        /// </summary>
        private DateTime _lastLoop;
        /// <summary>
        /// Čas posledního cyklu Reservace.
        /// Hodnota je mezi globalnimi objekty.
        /// </summary>
        public DateTime QueueLastLoop
        {
            get => _lastLoop;
            set
            {
                // Writes go to both the field and Globals.QueueLastLoop, while reads use only the
                // field.
                _lastLoop = value;
                Globals.QueueLastLoop = value;
            }
        }

        /// <summary>
        /// Instance obsahující přístupová práva do BIS a CSSZ.
        /// </summary>
        private UserXml userXml { get; set; }
        /// <summary>
        /// Token pro storno requestu
        /// </summary>
        private CancellationTokenSource tokenSource = new CancellationTokenSource();
        /// <summary>
        /// CertificatePolicy
        /// </summary>
        private ServerCertificatePolicy serverCertificatePolicy { get; set; }
        /// <summary>
        /// Instance objektu User obsahující přístupová práva do BIS a ČSSZ.
        /// </summary>
        public User user { get; set; }
        /// <summary>
        /// Instance WS služeb.
        /// </summary>
        private WsServices ws { get; set; }
        /// <summary>
        /// Čas odezvy serveru.
        /// </summary>
        public int Timeout { get; set; } = 300000;
        /// <summary>
        /// Použít test timeoutu na dvojí podání..
        /// </summary>
        private bool timeTest = true;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="userXml">Instance objektu UserXml obsahující udaje o uživatelích.</param>
        /// <param name="user">Instance obsahující docasne udaje pro prihlaseni do CSSZ.</param>
        /// <param name="serverCertificatePolicy">Instance certificatePolicy</param>
        /// <param name="timeTest">Zapnout/vypnout test timeout.</param>
        public Fronta(UserXml userXml, User user, ServerCertificatePolicy serverCertificatePolicy, bool timeTest = true)
        {
            // The serverCertificatePolicy argument is passed to the WsServices instance and is also
            // stored in the field of the same name.
            this.userXml = userXml;
            this.user = user;
            this.serverCertificatePolicy = serverCertificatePolicy;
            this.ws = new WsServices(serverCertificatePolicy);
            this.timeTest = timeTest;
        }

        /// <summary>
        /// Fronta pro zpracování Eneschopenek.
        /// </summary>
        /// <param name="stateInfo">Stavovy objekt, nepouziva se.</param>
        public void Loop(object stateInfo)
        {
            var methodStart = Logger.Method(System.Reflection.MethodBase.GetCurrentMethod());
            // Set at the start of every pass and cleared only by Dispose, not at the end of Loop.
            Running = true;

            try
            {
                // While CSSZ is marked offline, each pass probes it with an empty request, and a
                // return code of 0 clears the flag so the send part below still runs in this same
                // pass.
                if (Globals.CsszOffline)
                {
                    userXml.ShowWaitForm = false;
                    string uzivatelXML = userXml.ToXml();
                    string verzeModulu;

                    if (Globals.Epn.TestServiceStr("<PozadavekData></PozadavekData>", uzivatelXML, out verzeModulu) == 0)
                    {
                        Globals.CsszOffline = false;
                        Logger.Warning(System.Reflection.MethodBase.GetCurrentMethod(), "Automaticke vypnuti offline modu");
                    }
                }

                if (!Globals.CsszOffline)
                {
                    // A new WsServices is created and disposed on each pass, and this local hides
                    // the ws field created in the constructor.
                    WsServices ws = new WsServices(serverCertificatePolicy);
                    using (ws)
                    {
                        // The KeepAlive result sets the global offline flag on every pass, so one
                        // failed check skips sending only until a later pass succeeds.
                        Globals.ValvivexOffline = !ws.KeepAlive(Globals.GetUrl());

                        if (!Globals.ValvivexOffline)
                        {
                            // Writes the global directly, so the field behind QueueLastLoop keeps
                            // its old value.
                            Globals.QueueLastLoop = DateTime.Now;

                            // Notices in state F are handled before those in state S, and each
                            // state gets its own list query.
                            this.CheckPodani("F", ws);
                            this.CheckPodani("S", ws);
                        }
                    }
                }
            }
            catch (CsszException)
            {
                // With ShowErrorRequested set, a CsszException is dropped without logging and the
                // pass ends normally, otherwise it propagates unchanged.
                if (!Globals.ShowErrorRequested)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped as CsszException 10300 when errors are not being
                // shown, and is only logged when they are.
                if (!Globals.ShowErrorRequested)
                {
                    throw new CsszException(10300, ex.Message, ex);
                }

                Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
            }
            finally
            {
                // Runs on every exit, including the rethrow paths, so a forced collection follows
                // each pass.
                GC.Collect();
            }

            // Reached only when no exception left the try block.
            Logger.Result(MethodBase.GetCurrentMethod(), methodStart);
        }

        /// <summary>
        /// Zkontroluje a odesle podani v danem stavu.
        /// </summary>
        /// <param name="stav">Stav podani.</param>
        /// <param name="ws">Instance WS služeb.</param>
        private void CheckPodani(string stav, WsServices ws)
        {
            // NeodeslanePodani may return null, in which case nothing is logged or sent, and the
            // list is disposed either way.
            using (SeznamProtokolu neodeslanePodani = this.NeodeslanePodani(stav))
            {
                if (neodeslanePodani != null)
                {
                    // Count(-1) logs the count minus one, clamped at zero, so 3 protocols log "2"
                    // and an empty list logs "0".
                    Logger.Info(System.Reflection.MethodBase.GetCurrentMethod(), 
                        new LoggerParams("CheckPodaniStav", stav), 
                        new LoggerParams("PocetNeodeslanychPodani", neodeslanePodani.Count(-1).ToString()));
                    // Walks protokoly.protokol by index, and a false result from SendPodani stops
                    // the rest of this state's list.
                    for (int i = 0; i <= neodeslanePodani.Count() - 1; i++)
                    {
                        if (!SendPodani(neodeslanePodani.protokoly.protokol[i], stav, ws))
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends one protocol only if its loaded state still equals stav, it has at most 100
        /// history entries and its last send is old enough. The ws argument is used only to record
        /// the over-limit response.
        /// </summary>
        public bool SendPodani(Protokol protokol, string stav, WsServices ws)
        {
            using (PodaniHandler aPodani = new PodaniHandler(serverCertificatePolicy))
            {
                try
                {
                    aPodani.LoadPodani(protokol.idprotokol, false);
                }
                catch (Exception)
                {
                    // A notice that cannot be loaded is skipped; LoadPodani has logged why.
                    return true;
                }
                bool passTestTimeOut = false;
                if (!timeTest)
                {
                    passTestTimeOut = true;
                }
                else
                {
                    // With the default Timeout of 300000 ms, the cutoff is now minus 310000 ms. A
                    // notice last sent 4 minutes ago is therefore skipped, and one sent 6 minutes
                    // ago passes. The 1.1.1900 default for a notice with no history always passes.
                    passTestTimeOut = aPodani.posledniCasOdeslani < DateTime.Now.AddMilliseconds(-(Timeout + 10000));
                }
                // A notice with more than 100 history entries gets a response with state X written
                // through ws and is not sent.
                if (aPodani.HistorieCount > 100)
                {
                    Logger.Info(System.Reflection.MethodBase.GetCurrentMethod(), "ToManyResponse", new LoggerParams("idprotokol", protokol.idprotokol.ToString()));
                    ws.ZapisOdpoved(Globals.GetUrl(), aPodani.idPodani, null, null, "X");
                    return true;
                }
                if (aPodani.xmlAis != null)
                {
                    // The state loaded from the server must still match the state the list was
                    // queried for, otherwise the notice is left untouched in this pass.
                    if (aPodani.stavPodani.Equals(stav))
                    {
                        if (passTestTimeOut)
                        {
                            CsszFunctionID fid = CsszFunctionID.IkreDpnTestService;

                            // typpodani is compared upper-cased, so "rdpn1" matches too, and a
                            // null typpodani throws here and ends this state's list through Loop's
                            // handlers.
                            if (protokol.typpodani.ToUpper() == "RDPN1")
                            {
                                fid = CsszFunctionID.IkreDpnPripravPodaniRdpn1;
                            }
                            else if (protokol.typpodani.ToUpper() == "RDPN3")
                            {
                                fid = CsszFunctionID.IkreDpnPripravPodaniRdpn3;
                            }
                            else if (protokol.typpodani.ToUpper() == "HOL")
                            {
                                fid = CsszFunctionID.IkreDpnPripravPodaniHol;
                            }
                            else if (protokol.typpodani.ToUpper() == "PTDPN")
                            {
                                fid = CsszFunctionID.IkreDpnPripravPodaniPtdpn;
                            }
                            else if (protokol.typpodani.ToUpper() == "ZOLUSU")
                            {
                                fid = CsszFunctionID.IkreDpnPripravPodaniZolusu;
                            }
                            else if (protokol.typpodani.ToUpper() == "ZOLUSOU")
                            {
                                fid = CsszFunctionID.IkreDpnPripravPodaniZolusou;
                            }
                            else if (protokol.typpodani.ToUpper() == "ZPNPUS")
                            {
                                fid = CsszFunctionID.IkreDpnPripravPodaniZpnpus;
                            }
                            else if (protokol.typpodani.ToUpper() == "ZUSPVY")
                            {
                                fid = CsszFunctionID.IkreDpnPripravPodaniZuspvy;
                            }

                            // Types other than the eight listed keep IkreDpnTestService, which
                            // works as the no-match marker here, and they are not sent.
                            if (fid != CsszFunctionID.IkreDpnTestService)
                            {
                                Logger.Info(System.Reflection.MethodBase.GetCurrentMethod(), "Send podani",
                                    new LoggerParams("idprotokol", protokol.idprotokol.ToString()),
                                    new LoggerParams("xmlAis", aPodani.xmlAis?.DocumentElement?.OuterXml.ToString()));
                                using (CsszXmlReader cssz = new CsszXmlReader(aPodani.xmlAis.DocumentElement.OuterXml, fid))
                                {
                                    using (var trans = new CsszTransaction() { ServerCertPolicy = serverCertificatePolicy })
                                    {
                                        // The hash is copied only when the document carries one,
                                        // so userXml keeps a hash set by an earlier notice
                                        // otherwise.
                                        if (cssz.SslCertificateHash() != null)
                                        {
                                            userXml.SslCertificateHash = cssz.SslCertificateHash();
                                        }

                                        userXml.ShowWaitForm = false;
                                        // A separate User is built from userXml, the function id
                                        // and the init XML for each send and disposed right after,
                                        // and the public user property is not used here.
                                        using (var user = new User(userXml, fid, Globals.Core.initializeXml))
                                        {
                                            CsszMessageCustom csszMessage = trans.PrepareXml(user, fid, cssz.XmlDocument, serverCertificatePolicy, aPodani.idPodani);
                                            // Every send uses the instance-wide tokenSource.
                                            trans.SendToServer(fid, csszMessage, userXml, Globals.Core.initializeXml, tokenSource);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reads KlientInfo/OrganizaceInfo/CisloCertifikatu under the first child of the body and
        /// copies its text into /Uzivatel/SSLCertifikat/Hash of userXml. It returns false for a
        /// null body or a missing node, and returns true even when userXml has no Hash node. The ns
        /// argument must define the urn1 and urn2 prefixes, because the prefixed path throws
        /// without them.
        /// </summary>
        private bool SetSslCertificateFromPodani(XmlNode xmlTagBody, XmlNamespaceManager ns = null)
        {
            if (xmlTagBody != null)
            {
                XmlNode child = xmlTagBody.FirstChild;
                try
                {
                    child = child?.SelectSingleNode("urn1:KlientInfo/urn2:OrganizaceInfo/urn2:CisloCertifikatu", ns);

                    if (child == null)
                    {
                        return false;
                    }

                    if (userXml.SelectSingleNode("/Uzivatel/SSLCertifikat/Hash") != null)
                    {
                        userXml.SelectSingleNode("/Uzivatel/SSLCertifikat/Hash").InnerText = child.InnerText;
                    }
                }
                finally
                {
                    child = null;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        private SeznamProtokolu NeodeslanePodani(string stav)
        {
            var protWS = new WsServices(serverCertificatePolicy);
            // The state is upper-cased, the text filters are empty and both dates are 1.1.1900.
            // The result can be null, which CheckPodani handles.
            return protWS.DejSeznamAsObject(Globals.GetUrl(), 0, 0,
                "", "", "", "", stav.ToUpper(), "", "", DateTime.Parse("1.1.1900"), DateTime.Parse("1.1.1900"), "N");
        }

        /// <summary>
        /// Uvolnění z paměti
        /// </summary>
        public void Dispose()
        {
            // Also clears Globals.QueueRunning through the property before the owned objects are
            // disposed.
            Running = false;
            ws.Dispose();
            if (user != null)
            {
                user?.Dispose();
            }
            userXml.Dispose();

            GC.SuppressFinalize(this);
        }
    }
}
