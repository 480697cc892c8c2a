/*
 * Builds one row of the submission history grid from a JSON history entry. The constructor reads
 * five keys from the token and stores them as strings. Stav turns the stored one-letter status
 * code into a Czech label on each read. The detail grid binds its columns to Datum, Stav,
 * IdUzivatele, PozadavekId and OdpovedId by property name, so renaming these properties breaks
 * that binding.
 */
using Newtonsoft.Json.Linq;

namespace valvivex.eNeschopenka.UI.Forms.GridRecords
{
    public class HistorieGridRecord : IHistorieGridRecord
    {
        public string Datum { get; private set; } = "";

        /// <summary>
        /// Unknown, empty or null codes yield "???". The same code table appears in
        /// SeznamGridRecord.stav, so the two tables have to be changed together.
        /// </summary>
        public string Stav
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
                    case "P":
                        result = "Vytištěno";
                        break;
                    case "E":
                        result = "Exportováno";
                        break;
                    default:
                        result = "???";
                        break;
                }
                return result;
            }
        }

        public string StavId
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

        public string IdUzivatele { get; private set; } = "";

        public string PozadavekId { get; private set; } = "";

        public string OdpovedId { get; private set; } = "";

        private string _stav { get; set; } = "";
        
        /// <summary>
        /// The cast to JObject throws InvalidCastException if the token is not an object. Each
        /// field is assigned only when SelectValue succeeds, so a missing key leaves the
        /// empty-string default.
        /// </summary>
        public HistorieGridRecord(JToken data)
        {
            if (JsonTool.SelectValue((JObject)data, "casovaznacka", out System.DateTime casovaznacka))
            {
                // ToString uses the current culture, so the text shown depends on the machine's
                // regional settings.
                this.Datum = casovaznacka.ToString();
            }
            if (JsonTool.SelectValue((JObject)data, "stav", out string stav))
            {
                this._stav = stav;
            }
            if (JsonTool.SelectValue((JObject)data, "idaisuzivatel", out string idaisuzivatel))
            {
                this.IdUzivatele = idaisuzivatel;
            }
            if (JsonTool.SelectValue((JObject)data, "pozadavekid", out string pozadavekid))
            {
                this.PozadavekId = pozadavekid;
            }
            if (JsonTool.SelectValue((JObject)data, "odpovedid", out string odpovedid))
            {
                this.OdpovedId = odpovedid;
            }
        }
    }
}
