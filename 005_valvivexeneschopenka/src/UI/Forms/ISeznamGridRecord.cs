/*
 * Declares a read-only row shape: every member is a getter only, so code using the interface can
 * read row values but cannot assign them.
 */
using Newtonsoft.Json.Linq;
using System;

namespace valvivex.eNeschopenka.UI.Forms
{
    interface ISeznamGridRecord
    {
         int idProtokol { get; }
         CsszTypPodani typPodani { get; }
         string stav { get; }
         string stavId { get; }
         string cisloDPN { get; }
         string csszEvidCislo { get; }
         /// <summary>
         /// Nullable, so a row may carry no date at all.
         /// </summary>
         DateTime? datumPodani { get; }
         string ico { get; }
         string icpe { get; }
         string rc { get; }
         string idAisUzivatele { get; }
         DateTime? datumOdeslani { get; }
         string uzivatel { get; }
		 string pacient { get; }
		 string cinnost { get; }
         /// <summary>
         /// Exposed as a parsed Newtonsoft JObject rather than raw text.
         /// </summary>
         JObject detailJson { get; }
        string csszXml { get; }
    }
}
