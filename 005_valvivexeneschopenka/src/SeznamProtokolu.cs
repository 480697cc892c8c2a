using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using valvivex.eneschopenka.logger;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Obalovy objekt seznamu protokolu z databaze.
    /// </summary>
    public class RootObject
    {
        /// <summary>
        /// Seznam protokolů
        /// </summary>
        public List<Protokol> protokol { get; set; }
    }

    /// <summary>
    /// Trida reprezentujici seznam protokolu z databaze.
    /// </summary>
    public class SeznamProtokolu : IDisposable
    {
        /// <summary>
        /// Inner objekt obsahující seznam protokolů.
        /// </summary>
        public RootObject protokoly;
        /// <summary>
        /// Textova zprava obsahujici zpravu o chybe po pokusu o naplneni dat z JSON.
        /// </summary>
        public string lastErrorMessage = "";

        #region Metody
        /// <summary>
        /// Konstruktor
        /// </summary>
        public SeznamProtokolu()
        {
            // Starts with a list that is null, so Count() returns 0 until data is read.
            this.protokoly = new RootObject();
        }

        /// <summary>
        /// Vrací počet záznamů v seznamu protokolů.
        /// </summary>
        /// <returns>Celkový počet položek v seznamu.</returns>
        public int Count()
        {
            int Result = 0;
            try
            {
                if (this.protokoly != null && this.protokoly.protokol != null)
                    Result = this.protokoly.protokol.Count;
            }
            catch { }

            return Result;
        }

        /// <summary>
        /// Vrací počet záznamů v seznamu protokolů.
        /// </summary>
        /// <param name="i">Číslo pro zvětšení/zmenšení počtu celkem - Count() + i.</param>
        /// <returns>Celkový počet položek v seznamu + i.</returns>
        public int Count(int i)
        {
            int result = (this.Count() + i);
            if (result <= -1)
            {
                return 0;
            }
            return result;
        }
        /// <summary>
        /// Načte seznam protokolů z objektu JSON.
        /// </summary>
        /// <param name="json">Objekt s informacemi o protokolech.</param>
        public bool readFromJson(Newtonsoft.Json.Linq.JObject json)
        {
            var methodStart = Logger.Method(System.Reflection.MethodBase.GetCurrentMethod(), new LoggerParams("json", json.ToString()));
            bool result = false;
            this.lastErrorMessage = "";

            try
            {
                this.protokoly = Newtonsoft.Json.JsonConvert.DeserializeObject<RootObject>(json.ToString());
                result = true;
            }
            catch(Exception ex)
            {
                Logger.Exception(ex, MethodBase.GetCurrentMethod(), false);                
                this.lastErrorMessage = ex.Message;
            }

            Logger.Result(MethodBase.GetCurrentMethod(), methodStart);
            return result;
        }

        /// <summary>
        /// Funkce pad pro export prijate davky BIS.
        /// </summary>
        /// <returns>JSON s exportovanymi podanimi, nebo null mimo rezim BIS.</returns>
        public Newtonsoft.Json.Linq.JObject ExportFromBIS(ServerCertificatePolicy serverCertificatePolicy, Newtonsoft.Json.Linq.JObject json = null)
        {
            if (!Globals.BISmode)
            {
                return null;
            }
            System.Xml.Linq.XDocument xDoc = null;
            try
            {
                if (json == null)
                {
                    xDoc = new System.Xml.Linq.XDocument(new System.Xml.Linq.XElement("NovePodani", new System.Xml.Linq.XElement("Podani", new System.Xml.Linq.XElement("idPodani", "0"))));
                }
                else
                {
                    System.Xml.XmlDocument x = JsonTool.JsonToXml(json, "");
                    xDoc = XmlTool.ToXDocument(x);
                }

                // The second OrderBy sorts everything again by datumpodani. Because the sort is
                // stable, ties keep their cislodpn order. Only the states S, E and F are exported.
                IEnumerable<Protokol> sortedProtocols = this.protokoly.protokol.OrderBy(i => i.cislodpn).OrderBy(i => i.datumpodani).Where(i => (i.stav == "S" || i.stav == "E" || i.stav == "F"));

                string xml = string.Empty;
                using (var wsserver = new WsServices(serverCertificatePolicy))
                {
                    foreach (var prot in sortedProtocols)
                    {
                        // Fetches the full notice for each row to get its Base64 "xmlais" text,
                        // which is stored unchanged in "data".
                        JsonTool.SelectValue(wsserver.DejPodani(prot.idprotokol, false, true), "xmlais", out xml);
                        xDoc.Element("NovePodani").Add
                        (
                            new System.Xml.Linq.XElement("Podani",
                                new System.Xml.Linq.XElement("idPodani", prot.idprotokol),
                                new System.Xml.Linq.XElement("typPodani", prot.typpodani),
                                new System.Xml.Linq.XElement("stavPodani", prot.stav),
                                new System.Xml.Linq.XElement("icpe", prot.icpe),
                                new System.Xml.Linq.XElement("data", xml)
                            )
                        );
                    }
                }

                json = JsonTool.XmlToJson(XmlTool.ToXmlDocument(xDoc));
                // Removes the XML declaration key that comes with the conversion.
                json.Remove("?xml");
            }
            catch (Exception ex)
            {
                CsszException.FailException(ex, 10300, "Chyba při sestavování exportního souboru: " + ex.Message);
            }
            return json;
        }

        /// <summary>
        /// Uvolnění z paměti
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
