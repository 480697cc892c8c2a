// Stand-in for the vendor's G2 integration server that 008's module "etransaction" calls through valvivex.lib's
// cgmserver invoker (POST JSON to http://<server>:<port>/integration-server/{meddi|medevio}/{function}, X-VALVIVEX-*
// headers). It keeps, per run, the patients linked to cloud ids, their open cases, uploaded files and deleted
// e-prescriptions, and answers from the request: getdoctor (user status from X-VALVIVEX-USERID; no licence),
// getpatient, getpatientmap, getpatientrmap, assignpatient, deleteerecept, detailcase, finishcase, uploadfile,
// opencalendar; activatedemo is refused; an uploaded file is served back by GET .../download/{id} with its name in
// Content-Disposition. Errors come as 4xx with {"error":"true","message":...}.
// G2ServercoreService stands in for /servercore/G2/: UpgradePostgres starts the (instant) migration job,
// UpgradePostgresStatus answers <status isMigrationNeeded=".." upgradePostgresJobInProgress=".."/>.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public class G2Service : IStubService
    {
        private static readonly ConcurrentDictionary<string, string> links = new ConcurrentDictionary<string, string>();           // prac|pac -> patientid
        private static readonly ConcurrentDictionary<string, bool> finishedCases = new ConcurrentDictionary<string, bool>();
        private static readonly ConcurrentDictionary<string, bool> deletedErecepts = new ConcurrentDictionary<string, bool>();
        private static readonly ConcurrentDictionary<string, JObject> files = new ConcurrentDictionary<string, JObject>();        // id -> {pac, prac, filename, content}

        public string Prefix => "/integration-server/";

        public void Handle(HttpListenerContext context, string path, string body)
        {
            string[] parts = path.Substring(Prefix.Length).Split('/');
            if (parts.Length < 2 || (parts[0] != "meddi" && parts[0] != "medevio"))
            {
                Error(context, 404, "Neznámý integrovaný systém.");
                return;
            }
            string baseUrl = string.Format("http://{0}/integration-server/{1}/", context.Request.Url.Authority, parts[0]);
            if (parts[1] == "download" && parts.Length == 3)
            {
                Download(context, parts[2]);
                return;
            }
            JObject req;
            try
            {
                req = JObject.Parse(body);
            }
            catch (Exception)
            {
                Error(context, 400, "Tělo požadavku není JSON.");
                return;
            }
            string prac = (string)req["prac"] ?? "";
            string pac = (string)req["pac"];
            var answer = new JObject();
            switch (parts[1])
            {
                case "getdoctor":
                    int user;
                    bool logged = int.TryParse(context.Request.Headers["X-VALVIVEX-USERID"], out user) && user >= 0;
                    answer["userstatus"] = logged ? "tokenknown" : "unknown";
                    answer["workplacemappingstatus"] = string.IsNullOrEmpty(prac) ? "needed" : "mapped";
                    answer["userdetail"] = new JObject { ["zam"] = req["zam"], ["prac"] = prac, ["corporateAccountSapId"] = req["corporateAccountSapId"] };
                    if (req["requestedrange"] != null)
                    {
                        answer["requestedrange"] = req["requestedrange"];
                    }
                    answer["licenceStatus"] = new JObject { ["isLicenced"] = false, ["demoMode"] = false, ["licenceCount"] = 0, ["usedDoctors"] = new JArray() };
                    break;
                case "getpatient":
                    if (string.IsNullOrEmpty(pac))
                    {
                        Error(context, 400, "Chybí pac.");
                        return;
                    }
                    string id;
                    bool linked = links.TryGetValue(prac + "|" + pac, out id);
                    answer["status"] = linked ? "joined" : "notjoined";   // 008 reads "joined" (a linked patient); any other word is not joined
                    answer["cases"] = new JArray(linked && !finishedCases.ContainsKey(CaseId(id))
                        ? new[] { new JObject { ["pac"] = pac, ["prac"] = prac, ["title"] = "Případ " + CaseId(id), ["url"] = baseUrl + "case/" + CaseId(id) } }
                        : new JObject[0]);
                    break;
                case "getpatientmap":
                    answer["pacmap"] = new JArray(((req["pacs"] as JArray) ?? new JArray()).Select(p => (string)p)
                        .Where(p => links.ContainsKey(prac + "|" + p))
                        .Select(p => new JObject { ["pac"] = p, ["patientid"] = links[prac + "|" + p] }));
                    break;
                case "getpatientrmap":
                    answer["patientidmap"] = new JArray(((req["patientids"] as JArray) ?? new JArray()).Select(p => (string)p)
                        .SelectMany(p => links.Where(l => l.Value == p).Select(l => new JObject { ["patientid"] = p, ["pac"] = l.Key.Split('|')[1], ["workplaceid"] = l.Key.Split('|')[0] })));
                    break;
                case "assignpatient":
                    string patientId = (string)req["patientid"];
                    if (string.IsNullOrEmpty(pac) || string.IsNullOrEmpty(patientId))
                    {
                        Error(context, 400, "Pro spojení je potřeba pac i id pacienta.");
                        return;
                    }
                    links[prac + "|" + pac] = patientId;
                    answer["pac"] = pac;
                    answer["patientid"] = patientId;
                    answer["status"] = "joined";
                    break;
                case "deleteerecept":
                    string erecept = (string)req["ereceptid"];
                    if (string.IsNullOrEmpty(erecept) || !deletedErecepts.TryAdd(erecept, true))
                    {
                        Error(context, 404, string.Format("eRecept '{0}' není mezi platnými.", erecept));
                        return;
                    }
                    answer["ereceptid"] = erecept;
                    answer["status"] = "deleted";
                    break;
                case "detailcase":
                case "finishcase":
                    string caseId = (string)req["caseid"];
                    var owner = links.FirstOrDefault(l => CaseId(l.Value) == caseId);
                    if (owner.Key == null)
                    {
                        Error(context, 404, string.Format("Případ '{0}' neexistuje.", caseId));
                        return;
                    }
                    answer["caseid"] = caseId;
                    if (parts[1] == "finishcase")
                    {
                        answer["status"] = finishedCases.TryAdd(caseId, true) ? "finished" : "alreadyfinished";
                        break;
                    }
                    var attachments = files.Where(f => (string)f.Value["prac"] + "|" + (string)f.Value["pac"] == owner.Key)
                        .Select(f => new JObject { ["description"] = f.Value["filename"], ["contentType"] = "application/octet-stream", ["downloadUrl"] = baseUrl + "download/" + f.Key }).ToArray();
                    answer["summaryPlain"] = string.Format("Pacient {0}, {1} příloh, {2}.", owner.Key.Split('|')[1], attachments.Length, finishedCases.ContainsKey(caseId) ? "uzavřen" : "otevřen");
                    answer["attachment"] = new JArray(attachments);
                    break;
                case "uploadfile":
                    byte[] content;
                    try
                    {
                        content = Convert.FromBase64String((string)req["uploadfilecontent"] ?? "");
                    }
                    catch (FormatException)
                    {
                        Error(context, 400, "Obsah souboru není base64.");
                        return;
                    }
                    if (string.IsNullOrEmpty(pac) || !links.ContainsKey(prac + "|" + pac))
                    {
                        Error(context, 409, "Pacient není spojen s cloudem.");
                        return;
                    }
                    string fileId = Guid.NewGuid().ToString("N");
                    files[fileId] = new JObject { ["pac"] = pac, ["prac"] = prac, ["filename"] = req["filename"], ["content"] = req["uploadfilecontent"] };
                    answer["filename"] = req["filename"];
                    answer["size"] = content.Length;
                    answer["downloadUrl"] = baseUrl + "download/" + fileId;
                    break;
                case "opencalendar":
                    answer["url"] = baseUrl + "calendar?" + string.Join("&", new[] { "pac", "datetime", "calenid", "appoinid", "activity" }
                        .Where(k => !string.IsNullOrEmpty((string)req[k])).Select(k => k + "=" + Uri.EscapeDataString((string)req[k])));
                    break;
                case "activatedemo":
                    Error(context, 403, "Demo nelze aktivovat.");
                    return;
                default:
                    Error(context, 404, string.Format("Neznámá funkce '{0}'.", parts[1]));
                    return;
            }
            Program.Reply(context, 200, "application/json", answer.ToString());
        }

        private static string CaseId(string patientId) => "case-" + patientId;

        private static void Download(HttpListenerContext context, string fileId)
        {
            JObject file;
            if (!files.TryGetValue(fileId, out file))
            {
                Error(context, 404, "Soubor neexistuje.");
                return;
            }
            byte[] content = Convert.FromBase64String((string)file["content"]);
            context.Response.StatusCode = 200;
            context.Response.ContentType = "application/octet-stream";
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + (string)file["filename"] + "\"");
            context.Response.ContentLength64 = content.Length;
            context.Response.OutputStream.Write(content, 0, content.Length);
            context.Response.OutputStream.Close();
        }

        internal static void Error(HttpListenerContext context, int status, string message)
        {
            Program.Reply(context, status, "application/json", new JObject { ["error"] = "true", ["message"] = message }.ToString());
        }
    }

    public class G2ServercoreService : IStubService
    {
        private static bool migrated;

        public string Prefix => "/servercore/G2/";

        public void Handle(HttpListenerContext context, string path, string body)
        {
            string function = path.Substring(Prefix.Length);
            if (function == "UpgradePostgres")
            {
                migrated = true;
            }
            else if (function != "UpgradePostgresStatus")
            {
                Program.Reply(context, 404, "text/xml", "<error message=\"Neznámá funkce.\"/>");
                return;
            }
            Program.Reply(context, 200, "text/xml", string.Format("<status isMigrationNeeded=\"{0}\" upgradePostgresJobInProgress=\"false\"/>", migrated ? "false" : "true"));
        }
    }
}
