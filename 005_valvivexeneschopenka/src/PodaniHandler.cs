/*
 * Loads one notice from the valvivex server and exposes what Fronta.SendPodani uses to decide on
 * resending: the decoded ČSSZ document, the notice state, the count of history entries and the
 * time of the first history entry. LoadPodani must run before these values mean anything. Until
 * then they keep their defaults: an empty document, state S, zero history and 1.1.1900. Dispose
 * only clears the XML document.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using valvivex.eneschopenka.logger;

namespace valvivex.eNeschopenka
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PodaniHandler : IDisposable
    {
        /// <summary>
        /// id podani
        /// </summary>
        public int idPodani { get; private set; }

        /// <summary>
        /// XML soubor pro ČSSZ.
        /// </summary>
        public XmlDocument xmlAis { get; private set; } = new XmlDocument();

        /// <summary>
        /// Stav podani
        /// </summary>
        public string stavPodani { get; private set; } = "S";

        /// <summary>
        /// Pocet elementu Historie v podani
        /// </summary>
        private int _historieCount = 0;

        /// <summary>
        /// Pocet elementu Historie v podani
        /// </summary>
        public int HistorieCount { get { return this._historieCount; } }


        /// <summary>
        /// poslendi cas odeslani
        /// </summary>
        public DateTime posledniCasOdeslani { get; private set; }  = DateTime.Parse("1.1.1900 00:00:00");

        

        /// <summary>
        /// serverCertificatePolicy
        /// </summary>
        private ServerCertificatePolicy serverCertificatePolicy;
        /// <summary>
        /// Konstruktor třídy PodaniHandler.
        /// </summary>
        public PodaniHandler(ServerCertificatePolicy serverCertificatePolicy)
        {
            var methodStart = Logger.Method(System.Reflection.MethodBase.GetCurrentMethod());
            this.serverCertificatePolicy = serverCertificatePolicy;
        }

        /// <summary>
        /// Nahraje podani ze serveru
        /// </summary>
        /// <param name="idPodani">id podani</param>
        /// <param name="isViewOnly">Pouze pro zobrazeni.</param>
        public void LoadPodani(int idPodani, bool isViewOnly)
        {
            var methodStart = Logger.Method(System.Reflection.MethodBase.GetCurrentMethod());
            this.idPodani = idPodani;

            JObject podaniJson = null;
            try
            {
                WsServices ServerWS = new WsServices(this.serverCertificatePolicy);
                podaniJson = ServerWS.DejPodani(idPodani, isViewOnly, false);
                string success = "";
                // xmlais is Base64-decoded and parsed into xmlAis. An empty value throws, and an
                // absent key leaves xmlAis as an empty document.
                if (JsonTool.SelectValue(podaniJson, "xmlais", out success))
                {
                    if (!string.IsNullOrEmpty(success))
                    {
                        success = Base64.Decode(success);
                        xmlAis.LoadXml(success);
                    }
                    else
                        throw new CsszException(CsszErrors.AppErrorResponseIsEmpty, "Podání neobsahuje původní dokument pro ČSSZ.", null);
                }
                if (JsonTool.SelectValue(podaniJson, "stav", out success))
                {
                    // A null state falls back to S.
                    this.stavPodani = success ?? "S";
                }
                // A response without a historie array throws here, and the catch below logs the
                // exception and rethrows it.
                this._historieCount = podaniJson["historie"].Count();
                if (podaniJson["historie"].Count() > 0)
                {
                    var firstHis = podaniJson["historie"][0];
                    if (firstHis != null)
                    {
                        // The first history entry's casovaznacka becomes the last send time that
                        // SendPodani compares with its timeout cutoff.
                        this.posledniCasOdeslani = DateTime.Parse(firstHis["casovaznacka"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);
                // The exception is logged and then rethrown, so callers such as SendPodani decide
                // whether to skip the notice.
                throw;
            }
            finally
            {
                if (podaniJson != null)
                {
                    // The finally block clears the parsed response on success and on failure.
                    podaniJson.RemoveAll();
                    podaniJson = null;
                }
            }
            Logger.Result(MethodBase.GetCurrentMethod(), methodStart);
        }

        /// <summary>
        /// odchyt garbage
        /// </summary>
        public void Dispose()
        {
            if (this.xmlAis != null )
            {
                this.xmlAis.RemoveAll();
            }
        }
    }
}
