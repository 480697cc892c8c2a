// Stand-in for the VALVIVEX server's eNeschopenka module (REST, POST /eneschopenka/<service> with a JSON body)
// that 005 valvivex.eNeschopenka calls through WsServices: the book of submissions (ZalozProtokol, OdpovedOK,
// OdpovedFAIL, ZablokujPodani, DejSeznam, DejPodani, PocetNeodeslanych, PocetZablokovanych, PosledniOdeslani),
// KeepAlive (module version 2) and the BIS notifications (ZalozNotifikaceBIS, UpravNotifikaceBIS,
// DejNotifikaceBIS; UpravNotifikaceBIS answers {} when done, as the module reads success). The book is kept in
// memory for the run, each protocol with its history (casovaznacka as day.month.year text, stav, idaisuzivatel).
// Services named Dpn* are the ČSSZ operations of the server route and go to CsszService. The module speaks plain
// http to port 8080 and https to any other port.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public class EneschopenkaServerService : IStubService
    {
        public virtual string Prefix => "/eneschopenka/";

        private static readonly object gate = new object();
        private static readonly List<JObject> protokoly = new List<JObject>();
        private static readonly List<JObject> notifikace = new List<JObject>();

        public void Handle(HttpListenerContext context, string path, string body)
        {
            string service = path.Substring(Prefix.Length).Trim('/');
            if (service.StartsWith("Dpn", StringComparison.Ordinal))
            {
                new CsszService().Handle(context, path, body);
                return;
            }
            JObject request = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
            JToken answer;
            lock (gate)
                answer = Answer(service, request);
            if (answer == null)
                Program.Reply(context, 404, "application/json", new JObject { ["message"] = "unknown service " + service }.ToString());
            else
                Program.Reply(context, 200, "application/json", answer.ToString());
        }

        private static JToken Answer(string service, JObject request)
        {
            switch (service)
            {
                case "KeepAlive":
                    return new JObject { ["verze"] = "2.0.0", ["casovaznacka"] = DateTime.Now.ToString("s") };
                case "ZalozProtokol":
                    var protokol = (JObject)request.DeepClone();
                    protokol["idprotokol"] = protokoly.Count + 1;
                    protokol["stav"] = "S";
                    protokol["datumpodani"] = DateTime.Now.ToString("s");
                    protokol["historie"] = new JArray(Historie("S"));
                    protokoly.Add(protokol);
                    return new JObject { ["idprotokol"] = protokol["idprotokol"] };
                case "OdpovedOK":
                case "OdpovedFAIL":
                case "ZablokujPodani":
                    JObject found = Find(request);
                    if (found == null)
                        return new JObject { ["message"] = "protokol nenalezen" };
                    string stav = (string)request["status"] ?? (string)request["stav"];
                    found["stav"] = stav;
                    foreach (var field in new[] { "csszevidcislo", "csszpozadavekid", "csszodpovedid", "xmlcssz" })
                        if (request[field] != null) found[field] = request[field];
                    if (stav != "B") found["datumodeslani"] = DateTime.Now.ToString("s");
                    ((JArray)found["historie"]).Add(Historie(stav));
                    return new JObject { ["idprotokol"] = found["idprotokol"], ["stav"] = stav };
                case "DejPodani":
                    return (JToken)Find(request)?.DeepClone() ?? new JObject();
                case "DejSeznam":
                    return new JArray(protokoly.Where(p => Matches(p, request)).Select(Radek));
                case "PocetNeodeslanych":
                    return new JObject { ["pocetneodeslanych"] = protokoly.Count(p => (string)p["stav"] == "S" || (string)p["stav"] == "F") };
                case "PocetZablokovanych":
                    return new JObject { ["pocetzablokovanych"] = protokoly.Count(p => (string)p["stav"] == "B" || (string)p["stav"] == "X") };
                case "PosledniOdeslani":
                    return new JObject { ["casovaznacka"] = protokoly.Select(p => (string)p["datumodeslani"]).Where(d => d != null).DefaultIfEmpty("1900-01-01T00:00:00").Max() };
                case "ZalozNotifikaceBIS":
                    notifikace.Add(new JObject
                    {
                        ["notifikaceid"] = request["notifikaceid"],
                        ["icpe"] = request["icpe"],
                        ["xml"] = Encoding.UTF8.GetString(Convert.FromBase64String((string)request["xml"] ?? "")),
                        ["stav"] = "N",
                    });
                    return new JObject { ["notifikaceid"] = request["notifikaceid"] };
                case "UpravNotifikaceBIS":
                    var zmenene = notifikace.Where(n => (string)n["notifikaceid"] == (string)request["notifikaceid"]).ToList();
                    foreach (var n in zmenene)
                    {
                        if (request["stav"] != null) n["stav"] = request["stav"];
                        if (request["xml"] != null) n["xml"] = Encoding.UTF8.GetString(Convert.FromBase64String((string)request["xml"]));
                    }
                    return zmenene.Count == 0 ? new JObject { ["message"] = "notifikace nenalezena" } : new JObject();
                case "DejNotifikaceBIS":
                    return new JArray(notifikace.Where(n => Equal(n, request, "notifikaceid") && Equal(n, request, "icpe") && Equal(n, request, "stav")).Select(n => n.DeepClone()));
                default:
                    return null;
            }
        }

        /// <summary>A history item; its time as day.month.year text, which the module parses in Czech.</summary>
        private static JObject Historie(string stav) => new JObject { ["casovaznacka"] = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"), ["stav"] = stav, ["idaisuzivatel"] = 1 };

        private static JObject Find(JObject request) => protokoly.FirstOrDefault(p => (int)p["idprotokol"] == (int?)request["idprotokol"]);

        /// <summary>An empty or missing filter value matches everything.</summary>
        private static bool Equal(JObject item, JObject filter, string name) => string.IsNullOrEmpty((string)filter[name]) || (string)item[name] == (string)filter[name];

        private static bool Matches(JObject p, JObject filtr)
        {
            if ((int?)filtr["idprotokol"] > 0 && (int)p["idprotokol"] != (int)filtr["idprotokol"]) return false;
            foreach (var name in new[] { "cislodpn", "typpodani", "ico", "icpe", "stav", "csszevidcislo", "rc" })
                if (!Equal(p, filtr, name)) return false;
            DateTime od, @do, podano = DateTime.Parse((string)p["datumpodani"]);
            if (DateTime.TryParse((string)filtr["datumod"], out od) && od.Year > 1900 && podano.Date < od) return false;
            if (DateTime.TryParse((string)filtr["datumdo"], out @do) && @do.Year > 1900 && podano.Date > @do) return false;
            return true;
        }

        /// <summary>A row of the list: the protocol without its stored XML.</summary>
        private static JObject Radek(JObject p)
        {
            var row = (JObject)p.DeepClone();
            row.Remove("xmlais");
            row.Remove("xmlcssz");
            row.Remove("historie");
            return row;
        }
    }
}
