/*
 * Builds a SuklCertListResponse from JSON text, using defaults for absent fields instead of
 * failing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace valvivex.eRecept
{
    partial class SuklCertListResponse
    {
        /// <summary>
        /// Načte seznam certifikátů z odpovědi JSON (agendaID, lzePrevydat a tři seznamy certifikátů).
        /// </summary>
        internal static SuklCertListResponse FromJson(string json)
        {
            // JObject.Parse throws on malformed JSON or on a top-level array.
            JObject o = JObject.Parse(json);
            // A missing or non-array field gives an empty list, so callers can enumerate all three
            // lists without null checks.
            List<T> Seznam<T>(string nazev, Func<JToken, T> prevod) => (o[nazev] as JArray)?.Select(prevod).ToList() ?? new List<T>();
            // A missing agendaID, lzePrevydat, typCertifikatu or platnostDo becomes 0, false, 0 or
            // DateTime.MinValue, and a missing certifikatID stays null.
            return new SuklCertListResponse
            {
                agendaID = (int?)o["agendaID"] ?? 0,
                lzePrevydat = (bool?)o["lzePrevydat"] ?? false,
                platneCertifikaty = Seznam("platneCertifikaty", t => new PlatneCertifikaty { certifikatID = (string)t["certifikatID"], typCertifikatu = (int?)t["typCertifikatu"] ?? 0, platnostDo = (DateTime?)t["platnostDo"] ?? DateTime.MinValue }),
                konciciCertifikaty = Seznam("konciciCertifikaty", t => new KonciciCertifikaty { certifikatID = (string)t["certifikatID"], typCertifikatu = (int?)t["typCertifikatu"] ?? 0, platnostDo = (DateTime?)t["platnostDo"] ?? DateTime.MinValue }),
                vydavaneCertifikaty = Seznam("vydavaneCertifikaty", t => new VydavaneCertifikaty { certifikatID = (string)t["certifikatID"], typCertifikatu = (int?)t["typCertifikatu"] ?? 0, platnostDo = (DateTime?)t["platnostDo"] ?? DateTime.MinValue }),
            };
        }
    }
}
