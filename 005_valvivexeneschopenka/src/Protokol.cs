using System;
using valvivex.eneschopenka.logger;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Trida reprezentujici objekt protokolu z databaze.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Protokol : IDisposable
    {
        /// <summary>
        /// Identifikační číslo protokolu v databázi.
        /// </summary>
        public int idprotokol { get; set; }
        /// <summary>
        /// IČO organizace.
        /// </summary>
        public string ico { get; set; }
        /// <summary>
        /// Časová známka záznamu v databázi.
        /// </summary>
        public DateTime casovaznacka { get { return this._casovaznacka; } set { this._casovaznacka = value; } }
        /// <summary>
        /// Idetifikační číslo uživatele.
        /// </summary>
        public string idaisuzivatel { get; set; }
        /// <summary>
        /// Číslo eDPN.
        /// </summary>
        public string cislodpn { get; set; }
        /// <summary>
        /// Evidenční číslo ČSSZ.
        /// </summary>
        public string csszevidcislo { get; set; }
        /// <summary>
        /// Typ podání na ČSSZ.
        /// </summary>
        public string typpodani { get; set; }
        /// <summary>
        /// Datum podání na ČSSZ.
        /// </summary>
        public DateTime datumpodani { get { return this._datumpodani; } set { this._datumpodani = value; } }
        /// <summary>
        /// Rodné číslo pacienta.
        /// </summary>
        public string rc { get; set; }
        /// <summary>
        /// Stav podání.
        /// </summary>
        public string stav { get; set; }
        /// <summary>
        /// Kód pracoviště.
        /// </summary>
        public string icpe { get; set; }
        /// <summary>
        /// Lékař, autor XML pro ČSSZ.
        /// </summary>
        public string lekar { get; set; }
        /// <summary>
        /// Jméno pojištěného.
        /// </summary>
        public string jmeno { get; set; }
        /// <summary>
        /// Příjmení pojištěného.
        /// </summary>
        public string prijmeni { get; set; }
        /// <summary>
        /// Činnost.
        /// </summary>
        public string cinnost { get; set; }
        /// <summary>
        /// XML pro ČSSZ.
        /// </summary>
        public string aisXml { get; set; } = "";
        /// <summary>
        /// XML od ČSSZ.
        /// </summary>
        public string csszXml { get; set; } = "";
        /// <summary>
        /// Časová známka záznamu v databázi.
        /// </summary>
        private DateTime _casovaznacka = DateTime.Parse("1.1.1900");
        /// <summary>
        /// Datum podání na ČSSZ.
        /// </summary>
        private DateTime _datumpodani = DateTime.Parse("1.1.1900"); 

        #region Metody
        /// <summary>
        /// Převede datum z textu do formátu dd.MM.yyyy HH:mm:ss.
        /// </summary>
        /// <param name="datum">Datum pro převod ve formě textu.</param>
        /// <returns>Naformátované datum, nebo prázdný text.</returns>
        private string DateFormat(string datum)
        {
            DateTime OutDate;
            string Result = "";

            if (datum != "")
            {
                if (System.DateTime.TryParse(datum, out OutDate))
                {
                    Result = OutDate.ToString("dd.MM.yyyy  HH:mm:ss");
                }
            }

            return Result;
        }
        /// <summary>
        /// Doplni informace k protokolu o xml.
        /// </summary>
        /// <param name="json">json objekt od serveru s <see cref="PodaniHandler"/>.PodaniJson</param>
        public void addXml(Newtonsoft.Json.Linq.JObject json)
        {
            string bs64;
            JsonTool.SelectValue(json, "stav", out bs64);
            this.stav = bs64;
            JsonTool.SelectValue(json, "xmlais", out bs64);
            this.aisXml = Base64.Decode(bs64);
            JsonTool.SelectValue(json, "xmlcssz", out bs64);
            this.csszXml = Base64.Decode(bs64);
        }

        /// <summary>
        /// Uvolnění z paměti
        /// </summary>
        public void Dispose()
        {
            GC.Collect();
        }
        #endregion
    }
}
