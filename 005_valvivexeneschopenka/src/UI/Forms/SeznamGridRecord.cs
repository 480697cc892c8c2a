/*
 * Wraps one Protokol record as a row for the submission list grid, exposing raw codes next to
 * display-ready values. The constructor copies the Protokol fields into private backing fields,
 * and the public getters translate them on every read. Submission type strings become
 * CsszTypPodani and then CsszFunctionID, status codes become Czech labels, sentinel dates become
 * null and a bare rc value gains a slash. detailJson starts null and is assigned later.
 * DetailCtn's loaders read its xmlais, xmlcssz and historie entries, so it must be set before a
 * detail is opened.
 */
using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;

namespace valvivex.eNeschopenka.UI.Forms
{
    [ComVisible(false)]
    public class SeznamGridRecord : ISeznamGridRecord, IDisposable
    {
        /// <summary>
        /// Separator characters: an rc value containing either one counts as already formatted and
        /// is returned unchanged.
        /// </summary>
        readonly char[] chars = new char[] {'.', '-'};
        /// <summary>
        /// 1.1.1900 is the "no date" sentinel. datumPodani and datumOdeslani compare against the
        /// same parsed value and return null on a match.
        /// </summary>
        private DateTime _datumPodani = DateTime.Parse("1.1.1900");

        private string _rc { get; set; } = "";

        /// <summary>
        /// Derived from typPodani on every read. ZOLOSOU maps to IkreDpnPripravPodaniZolusou, and
        /// any type outside the eight listed cases throws ArgumentException.
        /// </summary>
        public CsszFunctionID csszFunctionID
        {
            get
            {
                CsszFunctionID result;
                switch (typPodani)
                {
                    case CsszTypPodani.RDPN1:
                        result = CsszFunctionID.IkreDpnPripravPodaniRdpn1;
                        break;
                    case CsszTypPodani.RDPN3:
                        result = CsszFunctionID.IkreDpnPripravPodaniRdpn3;
                        break;
                    case CsszTypPodani.PTDPN:
                        result = CsszFunctionID.IkreDpnPripravPodaniPtdpn;
                        break;
                    case CsszTypPodani.HOL:
                        result = CsszFunctionID.IkreDpnPripravPodaniHol;
                        break;
                    case CsszTypPodani.ZOLOSOU:
                        result = CsszFunctionID.IkreDpnPripravPodaniZolusou;
                        break;
                    case CsszTypPodani.ZOLUSU:
                        result = CsszFunctionID.IkreDpnPripravPodaniZolusu;
                        break;
                    case CsszTypPodani.ZPNPUS:
                        result = CsszFunctionID.IkreDpnPripravPodaniZpnpus;
                        break;
                    case CsszTypPodani.ZUSPVY:
                        result = CsszFunctionID.IkreDpnPripravPodaniZuspvy;
                        break;
                    default:
                        throw new ArgumentException(typPodani.ToString());
                }
                return result;
            }
        }

        public int idProtokol { get; }

        /// <summary>
        /// Parses the stored type string. The string "ZOLUSOU" maps to ZOLOSOU, and null or
        /// unrecognised strings fall back to RDPN1 instead of failing, so for example "XYZ" reads
        /// as RDPN1.
        /// </summary>
        public CsszTypPodani typPodani
        {
            get
            {
                CsszTypPodani result = CsszTypPodani.RDPN1;
                switch (_typPodani)
                {
                    case "RDPN1": result = CsszTypPodani.RDPN1; break;
                    case "RDPN3": result = CsszTypPodani.RDPN3; break;
                    case "PTDPN": result = CsszTypPodani.PTDPN; break;
                    case "HOL": result = CsszTypPodani.HOL; break;
                    case "ZOLUSU": result = CsszTypPodani.ZOLUSU; break;
                    case "ZOLUSOU": result = CsszTypPodani.ZOLOSOU; break;
                    case "ZPNPUS": result = CsszTypPodani.ZPNPUS; break;
                    case "ZUSPVY": result = CsszTypPodani.ZUSPVY; break;
                }

                return result;
            }
        }
        private string _typPodani;

        /// <summary>
        /// Same code-to-label table as HistorieGridRecord.Stav, with "???" for unknown or null
        /// codes. Assignments here are ignored, so a status change goes through stavId.
        /// </summary>
        public string stav
        {
            get
            {
                var result = string.Empty;
                switch (_stav)
                {
                    case "S":
                        result = "Odesíláno";
                        break;
                    case "F":
                        result = "Chyba";
                        break;
                    case "O":
                        result = "OK";
                        break;
                    case "B":
                        result = "Blokováno";
                        break;
                    case "X":
                        result = "Blokováno automatem";
                        break;
                    case "E":
                        result = "Exportováno";
                        break;
                    case "P":
                        result = "Vytištěno";
                        break;
                    default:
                        result = "???";
                        break;

                }
                return result;
            }
            set
            {
            }
        }

        public string stavId
        {
            get
            {
                return _stav;
            }
            set
            {
                _stav = value;
            }
        }

        private string _stav;
        public string cisloDPN { get; private set; }
        public string csszEvidCislo { get; private set; }

        public DateTime? datumPodani
        {
            get
            {
                DateTime? result = null;
                if (_datumPodani != DateTime.Parse("1.1.1900"))
                {
                    result = _datumPodani;
                }
                return result;
            }
        }

        public string ico { get; private set; }
        public string icpe { get; private set; }

        /// <summary>
        /// Returns the stored value unchanged when it contains '.' or '-'. Otherwise it inserts a
        /// slash after the sixth character. Null or empty input returns an empty string.
        /// </summary>
        public string rc
        {
            get
            {
                string ret = "";
                try
                {
                    if (_rc != null)
                    {
                        if (_rc.IndexOfAny(chars) > -1)
                        {
                            ret = _rc;
                        }
                        else if (_rc != "")
                        {
                            // For example, "8001011234" becomes "800101/1234". A value shorter
                            // than six characters makes Substring throw, and the empty catch turns
                            // that into an empty string.
                            ret = _rc.Substring(0, 6) + '/' + _rc.Substring(6);
                        }
                    }
                }
                catch { }
                return ret;
            }
            private set
            {
                _rc = value;
            }
        }

        public string idAisUzivatele { get; private set; }

        private DateTime _datumOdeslani = DateTime.Parse("1.1.1900");
        public DateTime? datumOdeslani
        {
            get
            {
                if (_datumOdeslani != DateTime.Parse("1.1.1900"))
                {
                    return _datumOdeslani;
                }
                return null;
            }
        }

        public string uzivatel { get; private set; }

        public string pacient { get; private set; }

        public string cinnost { get; private set; }

        /// <summary>
        /// The public setter lets the caller attach the detail JSON after construction.
        /// </summary>
        public JObject detailJson { get; set; }

        public string csszXml { get; private set; }

        /// <summary>
        /// A null csszevidcislo becomes an empty string, and any other value is upper-cased.
        /// pacient joins prijmeni and jmeno with a space, and a null or empty cinnost defaults to
        /// "Podání".
        /// </summary>
        internal SeznamGridRecord(Protokol values)
        {
            this.idProtokol = values.idprotokol;
            this.cisloDPN = values.cislodpn;
            this._stav = values.stav;
            this.ico = values.ico;
            this.icpe = values.icpe;
            this.rc = values.rc;
            this.idAisUzivatele = values.idaisuzivatel;
            if (values.csszevidcislo != null)
            {
                this.csszEvidCislo = values.csszevidcislo.ToUpper();
            }
            else
            {
                this.csszEvidCislo = "";
            }

            this._typPodani = values.typpodani;
            // casovaznacka becomes datumOdeslani, while datumpodani becomes datumPodani.
            this._datumOdeslani = values.casovaznacka;
            this._datumPodani = values.datumpodani;
            this.uzivatel = values.lekar;
            this.pacient = $"{values.prijmeni} {values.jmeno}";
            this.cinnost = !string.IsNullOrEmpty(values.cinnost) ? values.cinnost : "Podání";
            this.detailJson = null;
            this.csszXml = values.csszXml;
        }

        public void Dispose()
        {
            GC.SuppressFinalize(true);
        }
    }
}
