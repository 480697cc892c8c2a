// Stand-in for the PVZP insurer portal's upload of invoices (003's PVZP.CommunicationSession): a POST to
// /pvzp/?icz=<ICZ>[&file=<zip name>] with Basic credentials and a zip that holds the invoice's INI descriptor
// (<name>.fak, code page 1250: [Faktura] Cislo_faktury, ICZ, Pocet_souboru, ...) and the batch files
// <name>.001, .002, ... An empty body only checks the login. Users come from StubServer.exe.config as
// Pvzp.User.<login> = password; a bad login is refused with 401. The answer is the portal's XML
// <response xmlns="http://schemas.pvzp.cz/portal"><code/><message/><submissionid/></response>: code 0 when
// the descriptor is read and names the ICZ of the query and as many files as the zip holds, else code 2.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace StubServer
{
    public class PvzpService : IStubService
    {
        private static readonly XNamespace P = "http://schemas.pvzp.cz/portal";
        private static int received;

        private readonly KeyValueConfigurationCollection settings =
            ConfigurationManager.OpenExeConfiguration(typeof(PvzpService).Assembly.Location).AppSettings.Settings;

        public string Prefix { get { return "/pvzp/"; } }

        public void Handle(HttpListenerContext context, string path, string body)
        {
            string[] login = Encoding.UTF8.GetString(Convert.FromBase64String(
                (context.Request.Headers["Authorization"] ?? "Basic ").Substring(6))).Split(new[] { ':' }, 2);
            KeyValueConfigurationElement user = settings["Pvzp.User." + login[0]];
            if (login.Length != 2 || user == null || user.Value != login[1])
            {
                context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"PVZP\"");
                Program.Reply(context, 401, "text/plain", "Neplatné přihlašovací údaje.");
                return;
            }
            string icz = context.Request.QueryString["icz"] ?? "";
            byte[] zip = Program.RequestBytes;
            if (zip.Length == 0)
            {
                Answer(context, 0, "Přihlášení v pořádku.", null);
                return;
            }
            Dictionary<string, string> faktura = null;
            int files = 0;
            using (var archive = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read))
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    if (entry.Name.EndsWith(".fak", StringComparison.OrdinalIgnoreCase))
                        using (var reader = new StreamReader(entry.Open(), Encoding.GetEncoding(1250)))
                            faktura = Section(reader.ReadToEnd(), "Faktura");
                    else
                        files++;
                }
            string value;
            if (faktura == null)
                Answer(context, 2, "Zip neobsahuje popis faktury (.fak).", null);
            else if (!faktura.TryGetValue("ICZ", out value) || value != icz)
                Answer(context, 2, "IČZ faktury " + value + " nesouhlasí s přihlášením " + icz + ".", null);
            else if (!faktura.TryGetValue("Pocet_souboru", out value) || value != files.ToString())
                Answer(context, 2, "Faktura uvádí " + value + " souborů, zip jich obsahuje " + files + ".", null);
            else
                Answer(context, 0, "Faktura " + faktura["Cislo_faktury"] + " přijata, souborů: " + files + ".",
                    icz + "-" + faktura["Cislo_faktury"] + "-" + Interlocked.Increment(ref received));
        }

        /// <summary>The key=value lines of one INI section, quotes removed.</summary>
        private static Dictionary<string, string> Section(string ini, string name)
        {
            return ini.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None)
                .SkipWhile(l => l.Trim() != "[" + name + "]").Skip(1)
                .TakeWhile(l => !l.StartsWith("["))
                .Where(l => l.Contains("="))
                .Select(l => l.Split(new[] { '=' }, 2))
                .ToDictionary(p => p[0].Trim(), p => p[1].Trim().Trim('"'));
        }

        private static void Answer(HttpListenerContext context, int code, string message, string submissionId)
        {
            var response = new XElement(P + "response", new XElement(P + "code", code), new XElement(P + "message", message));
            if (submissionId != null)
                response.Add(new XElement(P + "submissionid", submissionId));
            Program.Reply(context, 200, "text/xml", new XDeclaration("1.0", "utf-8", null) + response.ToString());
        }
    }
}
