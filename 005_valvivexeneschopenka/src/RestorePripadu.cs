/*
 * Loads the detail of one incapacity case, identified by its decision number, into DetailPripadu
 * and reports the outcome through Result and ResultMessage. The static factories build an instance
 * from a RestoreSetting and run one of two paths while catching cancellation. CsszAssembly asks
 * the Epn service for the whole case detail and, when the response holds neither a case detail nor
 * unprocessed submissions, falls back to ZpracujZPodani. BisAssembly reads the submission list
 * from a JSON web service instead. Both submission paths collect each submission with a type-order
 * prefix, sort them, and feed them to the DetailPripadu loaders while pushing progress to the
 * shared WaitMultiForm.
 */
using System;
using valvivex.eNeschopenka.UI.Forms;
using valvivex.eneschopenka.logger;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Reflection;
using Newtonsoft.Json.Linq;
using System.Xml;
using valvivex.eNeschopenka.DetailPripaduDto;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Objekt pro načtení detailu případu z Epn
    /// </summary>
    [ComVisible(false)]
    public class RestorePripadu : IDisposable
    {
        /// <summary>
        /// Wait form set by CsszAssembly or BisAssembly; every UI update goes through its SaveCall.
        /// ZpracujZPodani uses it without setting it, so an assembly method must run first.
        /// </summary>
        private WaitMultiForm Frm { get; set; }
        private IAsyncResult AsyncResult { get; set; }
        private object Callback { get; set; }
        /// <summary>
        /// Cancellation source shared with the caller and passed into every Epn call.
        /// ThrowIfCancellationRequested in CsszAssembly raises the exception the static factories
        /// catch; the other checks just leave their loops.
        /// </summary>
        private CancellationTokenSource tokenSource;

        /// <summary>
        /// Status of the most recent service call or step: 0 is treated as success, any other value
        /// as failure. On error it is replaced by a CsszErrors code. The offline branch leaves it
        /// at its default 0.
        /// </summary>
        public int Result { get; set; }
        /// <summary>
        /// Set by Cancel or by a factory after a cancellation exception. Only the submission loop
        /// in ZpracujZPodani reads it, and it breaks out when the flag is set.
        /// </summary>
        public bool Canceled { get; private set; }

        /// <summary>
        /// Only raises the Canceled flag and does not touch tokenSource, so it stops only the
        /// ZpracujZPodani loop at the start of its next record.
        /// </summary>
        public void Cancel()
        {
            this.Canceled = true;
        }
        #region Private Members

        /// <summary>
        /// Progress text with a 1-based current index and the total; with i = 2 of 7 records the
        /// call formats it with 3 and 7.
        /// </summary>
        private readonly string info = "Zpracovávám {0} z {1} podání";
        /// <summary>
        /// Chooses the CsszAssembly path: true asks for the full case detail first, false goes
        /// straight to ZpracujZPodani.
        /// </summary>
        private bool UseDetailPripadu { get; set; } = true;
        /// <summary>
        /// Serialized user XML, sent with every Epn request.
        /// </summary>
        private string UserXml { get; set; } = "";
        private string MyIcpe { get; set; } = "";
        #endregion
        /// <summary>
        /// Detail případu
        /// </summary>
        public DetailPripadu DetailPripadu { get; private set; } = new DetailPripadu();
        /// <summary>
        /// Textová zpráva o výsledku
        /// </summary>
        public string ResultMessage { get; set; } = "";

        /// <summary>
        /// Nastavení kontroly certifikátu serveru.
        /// </summary>
        public ServerCertificatePolicy CsszServerCertPolicy { get; private set; } = new ServerCertificatePolicy { BypassCertificateValidation = false };

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="input"></param>
        /// <param name="token">Token pro zrušení operace</param>
        public RestorePripadu(RestoreSetting input, CancellationTokenSource token)
        {
            // Logs all inputs before any state is set, so a failing constructor still leaves the
            // call in the log.
            Logger.Method(MethodBase.GetCurrentMethod(),
                new LoggerParams("userXml", input.XmlUser),
                new LoggerParams("cisloRozhodnuti", input.CisloRozhodnuti),
                new LoggerParams("icpe", input.Icpe),
                new LoggerParams("useDetailPripadu", input.UseDetailPripadu.ToString())
            );
            // The decision number is kept inside DetailPripadu, and both assembly paths read it
            // from there to build their requests.
            DetailPripadu.DetailPripaduEpn.cisloRozhodnuti = input.CisloRozhodnuti;
            // The UserXml wrapper only parses the input. Its OuterXml string is kept so the
            // wrapper can be disposed immediately.
            using (UserXml us = new UserXml(input.XmlUser))
            {
                us.ShowWaitForm = false;
                UserXml = us.xmlUser.OuterXml;
            }
            MyIcpe = input.Icpe;
            UseDetailPripadu = input.UseDetailPripadu;
            // Replaces the default policy, which does not bypass certificate checks. BisAssembly
            // uses it when it opens WsServices.
            CsszServerCertPolicy = input.serverCertificate;
            tokenSource = token;
        }
        /// <summary>
        /// Sestaví detail případu z českého sociálního
        /// </summary>
        /// <param name="waitForm"></param>
        public void CsszAssembly(WaitMultiForm waitForm)
        {
            Logger.Method(MethodBase.GetCurrentMethod());
            // In offline mode nothing is downloaded. After a short pause the method returns with
            // Result still 0 and DetailPripadu left empty.
            if (Globals.CsszOffline)
            {
                System.Threading.Thread.Sleep(250);
                return;
            }

            this.Frm = waitForm;
            if (UseDetailPripadu)
            {
                #region Stažení detailu případu
                // The lambda runs through SaveCall, so the label change is made by the form rather
                // than directly from this thread.
                Frm.SaveCall(new MethodInvoker(() => this.AktualizujInfo("Stahuji detail případu")));
                XDocument poz = new XDocument();
                // The full-detail request carries only the decision number and the ICPE.
                poz.Add(new XElement("PozadavekData",
                        new XElement("CisloRozhodnuti", DetailPripadu.DetailPripaduEpn.cisloRozhodnuti),
                        new XElement("Icpe", MyIcpe)));

                string strXml;
                // Returns a status code and hands the raw response XML back through strXml.
                // Cancellation is checked on the next line, so a cancelled download ends in
                // OperationCanceledException, not in an error result.
                Result = Globals.Epn.VratDetailPripaduStr(poz.ToString(), UserXml, out strXml, tokenSource);
              
                tokenSource.Token.ThrowIfCancellationRequested();

                // The response to a failed call is parsed for its detail text. Only
                // "NENALEZEN_ZADNY_ZAZNAM" does not return. Its code is stored and the method goes
                // on to parse the same response, which may lead to the ZpracujZPodani fallback,
                // and that overwrites Result.
                if (Result != 0)
                {
                    CsszResult res = new CsszResult(strXml);
                    ResultMessage = res.HttpStatusCsszMessageDetail;
                    if (res.HttpStatusCsszMessageDetail == "NENALEZEN_ZADNY_ZAZNAM")
                    {
                        Logger.Warning(MethodBase.GetCurrentMethod(),
                            new LoggerParams("APLIKACNI_CHYBA", CsszErrors.AppErrorNenalezenZadnyZaznam.ToString()));
                        Result = (int)CsszErrors.AppErrorNenalezenZadnyZaznam;
                    }
                    else if(res.HttpStatusCsszMessageDetail == "SPECIFIKACE_V_POPISU")
                    {
                        Logger.Warning(MethodBase.GetCurrentMethod(),
                            new LoggerParams(CsszErrors.AppErrorSpecifikaceVPopisu.ToString(), res.HttpStatusCsszMessageDetail));
                        Result = (int)CsszErrors.AppErrorSpecifikaceVPopisu;
                        return;
                    }
                    else 
                    {
                        Logger.Warning(MethodBase.GetCurrentMethod(),
                            new LoggerParams(CsszErrors.AppCsszError.ToString(), res.HttpStatusCsszMessageDetail));
                        Result = (int)CsszErrors.AppCsszError;
                        return;
                    }
                }

                XmlDocument xmlDetail = new XmlDocument();
                xmlDetail.LoadXml(strXml);
                // Application errors reported inside a successful response stop here.
                // IsReturnApplicationError has already set Result and ResultMessage.
                if(IsReturnApplicationError(xmlDetail))
                {
                    return;
                }

                // The response can contain a case detail, unprocessed submissions, both, or
                // neither. Only when neither is present does the code rebuild the case from
                // individual submissions.
                if (xmlDetail.SelectSingleNode("Result/Output/RawData/IkreDpnVratDetailPripaduOdpoved/OdpovedData/DetailPripaduDpn") != null
                    || xmlDetail.SelectSingleNode("Result/Output/RawData/IkreDpnVratDetailPripaduOdpoved/OdpovedData/NezpracovanaPodani") != null)
                {
                    if (xmlDetail.SelectSingleNode("Result/Output/RawData/IkreDpnVratDetailPripaduOdpoved/OdpovedData/DetailPripaduDpn") != null)
                    {
                        DetailPripadu.LoadPripad(xmlDetail);
                        // When both sections are present, the assignment below runs afterwards, so
                        // TypDetailu ends as PripadPodani.
                        DetailPripadu.OdpovedHlavicka.TypDetailu = TypDetailu.Pripad;
                    }
                    if (xmlDetail.SelectSingleNode("Result/Output/RawData/IkreDpnVratDetailPripaduOdpoved/OdpovedData/NezpracovanaPodani") != null)
                    {
                        DetailPripadu.OdpovedHlavicka.TypDetailu = TypDetailu.PripadPodani;
                        foreach (XmlNode node in xmlDetail.SelectNodes("Result/Output/RawData/IkreDpnVratDetailPripaduOdpoved/OdpovedData/NezpracovanaPodani"))
                        {
                            foreach (XmlNode child in node)
                            {
                                // This break leaves only the inner loop. Each following
                                // NezpracovanaPodani node is still visited, but its loop breaks at
                                // once.
                                if (tokenSource.Token.IsCancellationRequested) break;
                                // The child element name selects the loader. Each child is copied
                                // into its own document, so the same name serves as the root path.
                                // Unknown element names are skipped.
                                switch (child.Name)
                                {
                                    case "PodaniRdpn1":
                                        DetailPripadu.LoadRdpn1(XmlTool.XmlNodeToDocument(child), "PodaniRdpn1");
                                        break;
                                    case "PodaniRdpn3":
                                        DetailPripadu.LoadRdpn3(XmlTool.XmlNodeToDocument(child), "PodaniRdpn3");
                                        break;
                                    case "PodaniHol":
                                        DetailPripadu.LoadHOL(XmlTool.XmlNodeToDocument(child), "PodaniHol");
                                        break;
                                    case "PodaniPtdpn":
                                        DetailPripadu.LoadPTDPN(XmlTool.XmlNodeToDocument(child), "PodaniPtdpn");
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    ZpracujZPodani();
                }

                #region Release memory
                // Drops references to the large documents before logging the result.
                xmlDetail = null;
                poz = null;

                #endregion
                #endregion
            }
            else ZpracujZPodani();
            Logger.Result(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Alternative source. The submission list comes from a JSON web service rather than Epn,
        /// each submission's original XML is downloaded, and the result goes through the same
        /// sort-and-load step as ZpracujZPodani. Cancellation here only ends the loop, so what was
        /// collected so far is still assembled.
        /// </summary>
        public void BisAssembly(WaitMultiForm waitMultiForm)
        {
            Logger.Method(MethodBase.GetCurrentMethod());
            this.Frm = waitMultiForm;
            Frm.SaveCall(new MethodInvoker(() => this.AktualizujInfo("Stahuji seznam podaní případu")));
            JObject jRequest = new JObject(new JProperty("cislodpn",this.DetailPripadu.DetailPripaduEpn.cisloRozhodnuti));
            // WsServices is created with the configured certificate policy and disposed after all
            // downloads and loading.
            using (WsServices cssz = new WsServices(this.CsszServerCertPolicy))
            {
                // The JSON list is converted to XML under a "root" element, and each submission is
                // a "protokol" child.
                XmlDocument xmlSeznam = JsonTool.JsonToXml(cssz.DejSeznamAsJObject(Globals.GetUrl(), jRequest.ToString()), "root");
                // The record count sets the progress bar maximum. The cancel and offline buttons
                // are shown only when there is at least one record.
                int pocetZaznamu = xmlSeznam.DocumentElement.SelectNodes("protokol").Count;
                Frm.SaveCall(new MethodInvoker(() => this.NastavPrubeh(pocetZaznamu)));
                Frm.SaveCall(new MethodInvoker(() => {
                    Frm.btnCancel.Visible = pocetZaznamu > 0;
                    Frm.btnOffline.Visible = pocetZaznamu > 0;
                }));
                using (SeznamPodani zaznamyPodani = new SeznamPodani())
                {
                    XmlDocument xml = new XmlDocument();
                    int idProtokol = 0;
                    int i = 0;
                    foreach (XmlElement item in xmlSeznam.DocumentElement.SelectNodes("protokol"))
                    {
                        if (tokenSource.Token.IsCancellationRequested) break;
                        Frm.SaveCall(new MethodInvoker(() => this.AktualizujInfo(string.Format(this.info,i + 1, pocetZaznamu))));
                        Frm.SaveCall(new MethodInvoker(this.AktualizujPrubeh));
                        // When the id is not numeric, TryParse sets idProtokol to 0, and that
                        // value is still sent to DejPodani.
                        int.TryParse(item.SelectSingleNode("idprotokol").InnerText,out idProtokol);
                        string typPodani = item.SelectSingleNode("typpodani").InnerText;
                        string s_datumPodani = item.SelectSingleNode("datumpodani").InnerText;
                        // A missing or unparsable date is replaced by the current time, so such
                        // submissions sort as the newest within their type.
                        DateTime datumPodani = !String.IsNullOrEmpty(s_datumPodani) && DateTime.TryParse(s_datumPodani, out DateTime res) ? res: DateTime.Now;
                        JObject detail = cssz.DejPodani(idProtokol, true);
                        string strXml = string.Empty;
                        // The submission XML arrives Base64-encoded in the "xmlais" field. It is
                        // decoded and its namespaces are stripped so the plain paths used below
                        // match.
                        JsonTool.SelectValue(detail, "xmlais", out strXml);
                        strXml = Base64.Decode(strXml);
                        xml = XmlTool.RemoveNamespace(strXml);
                        // The leading digit fixes the load order: RDPN1 gets 0, HOL 1, PTDPN 2,
                        // RDPN3 3. Other types are dropped. A clone is stored so each entry keeps
                        // its own document.
                        switch (typPodani)
                        {
                            case "RDPN1":
                                zaznamyPodani.Add(datumPodani, "0" + typPodani, (XmlDocument)xml.Clone());
                                break;
                            case "RDPN3":
                                zaznamyPodani.Add(datumPodani, "3" + typPodani, (XmlDocument)xml.Clone());
                                break;
                            case "HOL":
                                zaznamyPodani.Add(datumPodani, "1" + typPodani, (XmlDocument)xml.Clone());
                                break;
                            case "PTDPN":
                                zaznamyPodani.Add(datumPodani, "2" + typPodani, (XmlDocument)xml.Clone());
                                break;
                            default:
                                break;
                        }
                    }
                    Frm.SaveCall(new MethodInvoker(() => this.AktualizujInfo("Sestavuji detail případu...")));
                    // Sorts first by the prefixed type, then by date. For example, an RDPN3 dated
                    // earlier than an RDPN1 still loads after it, because "0RDPN1" sorts before
                    // "3RDPN3".
                    var pomPodani = zaznamyPodani.OrderBy(entry => entry.Value.TypPodani).ThenBy(entry => entry.Key);
                    DetailPripadu.OdpovedHlavicka.TypDetailu = TypDetailu.Podani;
                    foreach (KeyValuePair<DateTime, CsszPodani> entry in pomPodani)
                    {
                        CsszPodani podani = entry.Value;
                        // The first character of the prefix picks the loader. The paths start at
                        // Envelope/Body because BIS returns the submission as it was originally
                        // sent.
                        switch (podani.TypPodani.Substring(0, 1))
                        {
                            case "0":
                                DetailPripadu.LoadRdpn1(podani.XmlPodani, "Envelope/Body/IkreDpnPripravPodaniRdpn1/PozadavekData/PodaniRdpn1");
                                break;
                            case "3":
                                DetailPripadu.LoadRdpn3(podani.XmlPodani, "Envelope/Body/IkreDpnPripravPodaniRdpn3/PozadavekData/PodaniRdpn3");
                                break;
                            case "1":
                                DetailPripadu.LoadHOL(podani.XmlPodani, "Envelope/Body/IkreDpnPripravPodaniHol/PozadavekData/PodaniHol");
                                break;
                            case "2":
                                DetailPripadu.LoadPTDPN(podani.XmlPodani, "Envelope/Body/IkreDpnPripravPodaniPtdpn/PozadavekData/PodaniPtdpn");
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            Logger.Result(MethodBase.GetCurrentMethod());
        }
        /// <summary>
        /// Sestaví detail případu z jednotlivých podání
        /// </summary>
        public void ZpracujZPodani()
        {
            // Checks cancellation before logging, so a cancelled run leaves no entry for this
            // method.
            if (tokenSource.Token.IsCancellationRequested) return;
            Logger.Method(MethodBase.GetCurrentMethod());
            XDocument pozadavek = new XDocument();
            string strXml = string.Empty;
            // Asks for submissions of all four supported types in a single list request.
            pozadavek.Add(new XElement("PozadavekData",
                new XElement("CisloRozhodnuti", DetailPripadu.DetailPripaduEpn.cisloRozhodnuti),
                new XElement("Icpe", MyIcpe),
                new XElement("TypPodani", "RDPN1"),
                new XElement("TypPodani", "HOL"),
                new XElement("TypPodani", "PTDPN"),
                new XElement("TypPodani", "RDPN3")
                ));
            Result = Globals.Epn.VratPodaniPripaduStr(pozadavek.ToString(), UserXml, out strXml, tokenSource);
            // Cancellation here returns quietly instead of throwing, so Result keeps the status of
            // the list call and no storno code is set.
            if(tokenSource.Token.IsCancellationRequested) return;
            // Any non-zero status, or a "not found" subcode in the raw text, is reported as not
            // found with a user message.
            if (Result != 0 || strXml.Contains("<SubKod>NENALEZEN_ZADNY_ZAZNAM</SubKod>"))
            {
                Result = (int)CsszErrors.AppErrorNenalezenZadnyZaznam;
                this.ResultMessage = "Nebyl nalezen žádný záznam vyhovující Vašemu požadavku.";
                Logger.Result(MethodBase.GetCurrentMethod(), 
                    new LoggerParams("return", Result.ToString()),
                    new LoggerParams("APLIKACNI_CHYBA", CsszErrors.AppErrorNenalezenZadnyZaznam.ToString())
                    );
                return;
            }
            XmlDocument xmlSeznam = new XmlDocument();
            xmlSeznam.LoadXml(strXml);
            if (IsReturnApplicationError(xmlSeznam))
            {
                return;
            }
            Logger.Info(MethodBase.GetCurrentMethod(), new LoggerParams("xmlSeznam", xmlSeznam?.OuterXml.ToString()));
            // A warning subcode of "not found" is compared after ToUpper, so any letter case ends
            // processing with the not-found code.
            if(xmlSeznam.SelectSingleNode("Result/Output/RawData/IkreDpnVratPodaniOdpoved/AplikacniStatus/VysledekDetail/VarovaniSubKod") != null
                && xmlSeznam.SelectSingleNode("Result/Output/RawData/IkreDpnVratPodaniOdpoved/AplikacniStatus/VysledekDetail/VarovaniSubKod").InnerText.ToUpper() == "NENALEZEN_ZADNY_ZAZNAM" )
            {
                Result = (int)CsszErrors.AppErrorNenalezenZadnyZaznam;
                Logger.Result(MethodBase.GetCurrentMethod(), 
                    new LoggerParams("return", Result.ToString()),
                    new LoggerParams("APLIKACNI_CHYBA", CsszErrors.AppErrorNenalezenZadnyZaznam.ToString())
                    );
                return;
            }
            
            int pocetZaznamu = 0;
            // The total comes from CelkovyPocetZaznamu. When it is missing or not numeric it stays
            // 0, the loop does not run, and the case ends with TypDetailu Podani and no
            // submissions.
            int.TryParse(xmlSeznam.SelectSingleNode("Result/Output/RawData/IkreDpnVratPodaniOdpoved/OdpovedData/CelkovyPocetZaznamu")?.InnerText,out pocetZaznamu);
            // These values live outside the loop. When a record lacks TypPodani or StavPodani, the
            // value from the previous record is used.
            string typPodani = "";
            string stavPodani = "";
            XmlDocument xmlPodani = new XmlDocument();

            Frm.SaveCall(new MethodInvoker(() => this.NastavPrubeh(pocetZaznamu)));
            Frm.SaveCall(new MethodInvoker(() => {
                Frm.btnCancel.Visible = pocetZaznamu > 0;
                Frm.btnOffline.Visible = pocetZaznamu > 0;
            }));
            using (SeznamPodani zaznamyPodani = new SeznamPodani())
            {
                // XPath positions are 1-based, so record i is read as PodaniDpn[i + 1].
                for (int i = 0; i < pocetZaznamu; i++)
                {
                    // An exception in one record is logged with its index, and the loop moves on
                    // to the next record.
                    try
                    {
                        if (tokenSource.Token.IsCancellationRequested) break;
                        Frm.SaveCall(new MethodInvoker(() => this.AktualizujInfo(String.Format(this.info, i + 1, pocetZaznamu))));
                        Frm.SaveCall(new MethodInvoker(this.AktualizujPrubeh));
                        if (Canceled)
                        {
                            Logger.Warning(MethodBase.GetCurrentMethod(), "Zpracovani preruseno uzivatelem");
                            break;
                        }
                        XmlNode idNode = XmlTool.SelectSingleNode(xmlSeznam, String.Format("Result/Output/RawData/IkreDpnVratPodaniOdpoved/OdpovedData/PodaniDpn[{0}]/IdPodani", i + 1));
                        string idPodani = "";
                        if (idNode != null) idPodani = idNode.InnerText;
                        // Only an empty id changes the flow: the user gets a message and the
                        // record is skipped. Every other value falls through.
                        switch (idPodani)
                        {
                            case "":
                                Logger.Info(MethodBase.GetCurrentMethod(), "Nepodařilo se stáhnout některé z podání případu DPN.");
                                InformationMessageBox.ShowModal(Frm, "Nepodařilo se stáhnout některé z podání případu DPN.", "Upozornění", "RestoreCall");
                                continue;
                            case "RDPN1":
                                break;
                            case "HOL":
                                break;
                            case "PTDPN":
                                break;
                            case "RDPN3":
                                break;
                            default:
                                break;
                        }
                        XmlNode tpNode = XmlTool.SelectSingleNode(xmlSeznam, String.Format("Result/Output/RawData/IkreDpnVratPodaniOdpoved/OdpovedData/PodaniDpn[{0}]/TypPodani", i + 1));
                        if (tpNode != null) typPodani = tpNode.InnerText;
                        XmlNode stavPodaniNode = XmlTool.SelectSingleNode(xmlSeznam, String.Format("Result/Output/RawData/IkreDpnVratPodaniOdpoved/OdpovedData/PodaniDpn[{0}]/StavPodani", i + 1));
                        if (stavPodaniNode != null) stavPodani = stavPodaniNode.InnerText;
                        DateTime datumPodani;
                        XmlNode datumNode = null;
                        try
                        {
                            datumNode = XmlTool.SelectSingleNode(xmlSeznam, String.Format("Result/Output/RawData/IkreDpnVratPodaniOdpoved/OdpovedData/PodaniDpn[{0}]/DatumPrijeti", i + 1));
                            // A missing or unparsable acceptance date becomes the current time.
                            if (datumNode == null || !DateTime.TryParse(datumNode.InnerText, out datumPodani)) datumPodani = DateTime.Now;
                            datumNode = null;
                        }
                        catch
                        {
                            datumPodani = DateTime.Now;
                        }
                        // Submissions in state "STR" are skipped without downloading their detail.
                        if (stavPodani == "STR") continue;
                        XDocument xml = new XDocument();
                        xml.Add(
                            new XElement("PozadavekData",
                                new XElement("IdPodani", idPodani),
                                new XElement("Icpe",MyIcpe)
                            )
                            );
                        // Each submission detail is requested by IdPodani and ICPE. Result holds
                        // the last call's status, so after the loop it reflects only the final
                        // record.
                        Result = Globals.Epn.VratDetailPodaniStr(xml.ToString(), UserXml, out strXml, tokenSource);
                        
                        // A failed detail download is logged, reported to the user, and skipped.
                        // The other submissions are still processed.
                        if (Result != 0)
                        {
                            Logger.Info(MethodBase.GetCurrentMethod(),
                                "Nepodařilo se stáhnout detail podání.",
                                new LoggerParams("podaniId", idPodani)
                               );
                            InformationMessageBox.ShowModal(Frm, 
                                "Nepodařilo se stáhnout některé z podání případu DPN.", 
                                "Upozornění", 
                                "RestoreCall"
                                );
                            continue;
                        }

                        // One document is reloaded for each record, so the clone stored below is
                        // what keeps each submission's content separate.
                        xmlPodani.LoadXml(strXml);

                        switch (typPodani)
                        {
                            case "RDPN1":
                                zaznamyPodani.Add(datumPodani, "0" + typPodani, (XmlDocument)xmlPodani.Clone());
                                break;
                            case "RDPN3":
                                zaznamyPodani.Add(datumPodani, "3" + typPodani, (XmlDocument)xmlPodani.Clone());
                                break;
                            case "HOL":
                                zaznamyPodani.Add(datumPodani, "1" + typPodani, (XmlDocument)xmlPodani.Clone());
                                break;
                            case "PTDPN":
                                zaznamyPodani.Add(datumPodani, "2" + typPodani, (XmlDocument)xmlPodani.Clone());
                                break;
                            default:
                                break;
                        }

                        #region Release memory
                        xml = null;
                        #endregion
                    }
                    catch (Exception exc)
                    {
                        Logger.Exception(exc, MethodBase.GetCurrentMethod(),false,new LoggerParams("podaniNo",$"{i.ToString()}"));
                    }
                    continue;
                }

                Frm.SaveCall(new MethodInvoker(() => this.AktualizujInfo("Sestavuji detail případu...")));
                // Uses the same type-then-date ordering as BisAssembly. The paths below point into
                // the Epn response wrapper instead of the original envelope.
                var pomPodani = zaznamyPodani.OrderBy(entry => entry.Value.TypPodani).ThenBy(entry => entry.Key);
                DetailPripadu.OdpovedHlavicka.TypDetailu = TypDetailu.Podani;
                foreach (KeyValuePair<DateTime, CsszPodani> entry in pomPodani)
                {
                    CsszPodani podani = entry.Value;
                    switch (podani.TypPodani.Substring(0, 1))
                    {
                        case "0":
                            DetailPripadu.LoadRdpn1(podani.XmlPodani, "Result/Output/RawData/IkreDpnVratDetailPodaniOdpoved/OdpovedData/PodaniRdpn1");
                            break;
                        case "3":
                            DetailPripadu.LoadRdpn3(podani.XmlPodani, "Result/Output/RawData/IkreDpnVratDetailPodaniOdpoved/OdpovedData/PodaniRdpn3");
                            break;
                        case "1":
                            DetailPripadu.LoadHOL(podani.XmlPodani, "Result/Output/RawData/IkreDpnVratDetailPodaniOdpoved/OdpovedData/PodaniHol");
                            break;
                        case "2":
                            DetailPripadu.LoadPTDPN(podani.XmlPodani, "Result/Output/RawData/IkreDpnVratDetailPodaniOdpoved/OdpovedData/PodaniPtdpn");
                            break;
                        default:
                            break;
                    }
                }
            }

            #region Release memroy
            pozadavek = null;
            // Clears the reused documents before dropping the references.
            if (xmlPodani != null) xmlPodani.RemoveAll();
            xmlPodani = null;
            if (xmlSeznam != null) xmlSeznam.RemoveAll();
            xmlSeznam = null;
            #endregion
            Logger.Result(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Returns true only when Result/CSSZ/Result/Status is "CHYBA". The subcode is then mapped
        /// to certificate failure, invalid ICPE, or, for any other value, not found. ResultMessage
        /// takes the Popis text and becomes null when Popis is absent.
        /// </summary>
        private bool IsReturnApplicationError(XmlDocument xml)
        {
            bool hasError = false;
            if(xml.SelectSingleNode("Result/CSSZ/Result/Status") != null
                && xml.SelectSingleNode("Result/CSSZ/Result/Status").InnerText == "CHYBA")
            {
                if(xml.SelectSingleNode("Result/CSSZ/AplikacniStatus/SubKod") != null
                    && xml.SelectSingleNode("Result/CSSZ/AplikacniStatus/SubKod").InnerText == "CHYBA_OVERENI_CERTIFIKATU")
                {
                    Logger.Warning(MethodBase.GetCurrentMethod(),
                        new LoggerParams("APLIKACNI_CHYBA", CsszErrors.AppErrorChybaOvereniCertifikatu.ToString()));
                    Result = (int)CsszErrors.AppErrorChybaOvereniCertifikatu;
                }
                else if (xml.SelectSingleNode("Result/CSSZ/AplikacniStatus/SubKod") != null
                    && xml.SelectSingleNode("Result/CSSZ/AplikacniStatus/SubKod").InnerText == "NEPLATNE_ICPE")
                {
                    Logger.Warning(MethodBase.GetCurrentMethod(),
                        new LoggerParams("NEPLATNE_ICPE", CsszErrors.CsszNeplatneIcpe.ToString()));
                    Result = (int)CsszErrors.CsszNeplatneIcpe;
                }
                else
                {
                    Logger.Warning(MethodBase.GetCurrentMethod(),
                        new LoggerParams("APLIKACNI_CHYBA", CsszErrors.AppErrorNenalezenZadnyZaznam.ToString()));
                    Result = (int)CsszErrors.AppErrorNenalezenZadnyZaznam;
                }
                ResultMessage = xml.SelectSingleNode("Result/CSSZ/AplikacniStatus/Popis")?.InnerText;
                Logger.Result(MethodBase.GetCurrentMethod());
                hasError = true;
            }
            return hasError;
        }
        /// <summary>
        /// Převede detail případu do XML.
        /// </summary>
        /// <returns>Textová verze detailu případu</returns>
        public string ToXml()
        {
            // Serialization needs this instance as well, so DetailPripadu.ToXml receives it. After
            // Dispose the detail is null and this returns null.
            if (DetailPripadu == null) return null;
            return DetailPripadu.ToXml(this);
        }
        /// <summary>
        /// Uvolní paměť.
        /// </summary>
        public void Dispose()
        {
            Logger.Method(MethodBase.GetCurrentMethod());
            // Only drops references. The shared token source belongs to the caller and is not
            // disposed here.
            DetailPripadu = null;
            Frm = null;
            AsyncResult = null;
            Callback = null;
            Logger.Result(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Načte detail případu z ČČSSZ
        /// </summary>
        /// <param name="input"></param>
        /// <param name="waitForm"></param>
        public static RestorePripadu RestorePripaduFromCssz(RestoreSetting input,CancellationTokenSource token, WaitMultiForm waitForm)
        {
            // Always returns the instance. Only OperationCanceledException is caught, so every
            // other exception from CsszAssembly reaches the caller.
            RestorePripadu loader = new RestorePripadu(input,token);
            try
            {
                loader.CsszAssembly(waitForm);
            }
            catch (OperationCanceledException)
            {
                // Cancellation turns into an ordinary result: a message, the Canceled flag, and
                // the AppErrorStorno code.
                loader.ResultMessage = "Sestavení případu bylo stornováno.";
                loader.Canceled = true;
                loader.Result = (int)CsszErrors.AppErrorStorno;
            }

            return loader;
        }

        /// <summary>
        /// Načte detail případu z BIS
        /// </summary>
        /// <param name="input">Vstupní nastaveni</param>
        /// <param name="token"></param>
        /// <param name="waitForm"></param>
        /// <returns></returns>
        public static RestorePripadu RestorePripaduFromBIS(RestoreSetting input,CancellationTokenSource token, WaitMultiForm waitForm)
        {
            // Same pattern as RestorePripaduFromCssz, but a cancellation is reported with Result =
            // -1 rather than a CsszErrors code.
            RestorePripadu loader = new RestorePripadu(input, token);
            try 
	        {	        
            loader.BisAssembly(waitForm);
            }
            catch (OperationCanceledException)
            {
                loader.ResultMessage = "Sestavení případu bylo stornováno.";
                loader.Canceled = true;
                loader.Result = -1;
            }
            return loader;
        }

        #region toform
        /// <summary>
        /// These helpers touch form controls directly and are invoked only through Frm.SaveCall.
        /// </summary>
        private void AktualizujInfo(string zprava) => Frm.lbl_Prubeh.Text = zprava;
        /// <summary>
        /// Advances the progress bar by one step per record. NastavPrubeh sets the maximum to the
        /// record count before the loop starts.
        /// </summary>
        private void AktualizujPrubeh() => Frm.Progress++;
        private void NastavPrubeh(int max) => Frm.pbPrubeh.Maximum = max;
        #endregion
    }
}
