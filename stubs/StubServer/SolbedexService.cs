// Stand-in for the SOLBEDEX insurer portal (003's SOLBEDEX.CommunicationSession): a POST to /solbedex/<insurer code>/
// of the XML <ekomunikace><soubor ...> (code page 1250). With <login> (jmeno = PIN, pin = PIN2, heslo) it checks the
// user of StubServer.exe.config, Solbedex.User.<PIN> = password|PIN2|org units as ICZ,ICO,name,account;..., opens a
// session and answers the invoice template of the contract: the provider of the first org unit, all org units, and
// the payer (code from the path, name Solbedex.Platce.<code>). With <soubor id> of an open session it takes the
// invoice: the provider's ICZ must be one of the user's org units, every file's md5 must match its data, and an
// invoice number (polozka/cislodavky) that this ICZ sent before is refused as a conflict (statuscode 300). A taken
// invoice gets statuscode 100 and idpodani <ICZ>-<number>-<serial>. Other refusals: 200 (login), 210 (session).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace StubServer
{
    public class SolbedexService : IStubService
    {
        private static readonly Encoding Cp1250 = Encoding.GetEncoding(1250);
        private static readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        private static readonly HashSet<string> invoices = new HashSet<string>();
        private static int received;

        private readonly KeyValueConfigurationCollection settings =
            ConfigurationManager.OpenExeConfiguration(typeof(SolbedexService).Assembly.Location).AppSettings.Settings;

        public string Prefix { get { return "/solbedex/"; } }

        public void Handle(HttpListenerContext context, string path, string body)
        {
            string hic = path.Substring(Prefix.Length).Trim('/');
            XElement soubor = XDocument.Parse(Cp1250.GetString(Program.RequestBytes)).Root.Element("soubor");
            XElement login = soubor.Element("login");
            lock (sessions)
            {
                if (login != null)
                    Login(context, hic, (string)login.Element("jmeno"), (string)login.Element("pin"), (string)login.Element("heslo"));
                else
                    Take(context, (string)soubor.Attribute("id"), soubor);
            }
        }

        private void Login(HttpListenerContext context, string hic, string pin, string pin2, string password)
        {
            KeyValueConfigurationElement user = settings["Solbedex.User." + pin];
            string[] account = user == null ? null : user.Value.Split('|');
            if (account == null || account[0] != password || account[1] != (pin2 ?? ""))
            {
                Answer(context, null, "200", "Neplatné přihlašovací údaje.", null);
                return;
            }
            string id = Guid.NewGuid().ToString("N");
            sessions[id] = pin;
            string[][] units = OrgUnits(pin);
            KeyValueConfigurationElement platce = settings["Solbedex.Platce." + hic];
            var faktura = new XElement("faktura",
                new XElement("poskytovatel", new XElement("icz", units[0][0]), new XElement("ico", units[0][1]),
                    new XElement("jmeno", units[0][2]), new XElement("ucet", units[0][3])),
                new XElement("platce", new XElement("kod", hic), new XElement("jmeno", platce == null ? "" : platce.Value)),
                new XElement("orgjednotky", units.Select(u => new XElement("orgjednotka",
                    new XElement("icz", u[0]), new XElement("ico", u[1]), new XElement("oznaceni", u[2]), new XElement("ucet", u[3])))));
            Answer(context, id, "100", "Přihlášení v pořádku.", null, faktura);
        }

        private void Take(HttpListenerContext context, string id, XElement soubor)
        {
            string pin;
            if (id == null || !sessions.TryGetValue(id, out pin))
            {
                Answer(context, id, "210", "Neplatná session, přihlaste se znovu.", null);
                return;
            }
            XElement faktura = soubor.Element("faktura");
            string icz = (string)faktura.Element("poskytovatel").Element("icz");
            if (!OrgUnits(pin).Any(u => u[0] == icz))
            {
                Answer(context, id, "220", "IČZ " + icz + " nepatří ke smlouvě uživatele.", null);
                return;
            }
            var files = soubor.Elements("soubor").ToList();
            foreach (XElement file in files)
                if (Md5(Convert.FromBase64String((string)file.Element("data") ?? "")) != (string)file.Element("md5"))
                {
                    Answer(context, id, "230", "Soubor " + (string)file.Attribute("nazev") + " je poškozen (md5).", null);
                    return;
                }
            string cislo = (string)faktura.Element("polozky").Element("polozka").Element("cislodavky");
            if (!invoices.Add(icz + "/" + cislo))
            {
                Answer(context, id, "300", "Konflikt: faktura " + cislo + " od IČZ " + icz + " již byla podána.", null);
                return;
            }
            Answer(context, id, "100", "Faktura " + cislo + " přijata, souborů: " + files.Count + ".",
                icz + "-" + cislo + "-" + Interlocked.Increment(ref received));
        }

        private string[][] OrgUnits(string pin)
        {
            return settings["Solbedex.User." + pin].Value.Split('|')[2].Split(';').Select(u => u.Split(',')).ToArray();
        }

        private static string Md5(byte[] data)
        {
            using (MD5 md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(data).Select(b => b.ToString("x2")));
        }

        private static void Answer(HttpListenerContext context, string id, string code, string line, string idPodani, XElement faktura = null)
        {
            var soubor = new XElement("soubor", new XElement("statusline", line), new XElement("statuscode", code));
            if (id != null)
                soubor.SetAttributeValue("id", id);
            if (idPodani != null)
                soubor.Add(new XElement("idpodani", idPodani));
            if (faktura != null)
                soubor.Add(faktura);
            Program.Reply(context, 200, "text/xml", new XDeclaration("1.0", "utf-8", null) + new XElement("ekomunikace", soubor).ToString());
        }
    }
}
