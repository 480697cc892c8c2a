// Stand-in for the insurers' PortalZP (003's PortalZP.CommunicationSession): a POST to /portalzp/<insurer>/ of
// the envelope <Komunikace><Data Typ="POZADAVEK" Ucel=".."><Prihlaseni UnikatniInfo=".."/><Soubor Jmeno=".."
// Format="TEXT|BASE64">..</Soubor>..</Data> and either <Podpis> (Base64 detached CMS signature over the Data
// element as sent, in the envelope's encoding) or <Sms-request login=".." (Base64) and password: a new SMS code is "sent" by
// printing it on the console, standing for the phone) or <Sms-auth login=".." smskod=".."> (the code printed for that login).
// The answer is <Komunikace><Data Typ="ODPOVED" PZP_IdPodani=".." PZP_Chyba="0"> (the id a number, as a mailbox
// message's podani_id gives it) with a protocol file that lists the files received, signed (detached CMS) by the
// portal's certificate, which is made at start and served as /portalzp/portal_sign.pem. A bad signature or SMS code is answered with PZP_Chyba 1 or 2.
// Mailboxes (Ucel="SCHRANKA"): each submission accepted puts a message with its protocol into the insurer's mailbox
// "PODANI" (message numbers from 1001, podani_id its PZP_IdPodani); the request's files SCHRANKY.XML (mailbox list),
// ZPRAVY.XML (<zpravy schranka_id pouze_nove>: headers),
// ZPRAVA.XML (<zprava id>: the message with its attachment), PRECTENO.XML and SMAZAT.XML (<zprava id>: marked read,
// deleted) are answered in the same order, each file Base64 XML.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace StubServer
{
    public class PortalZpService : IStubService
    {
        private static readonly Lazy<X509Certificate2> signing = new Lazy<X509Certificate2>(() =>
        {
            var key = StandInKey.New();
            byte[] cer = HttpsPort.Issue("CN=PortalZP stand-in signature", key, false, 1);
            return new X509Certificate2(HttpsPort.Pkcs12(cer, key, "stand-in"), "stand-in");
        });
        private static readonly ConcurrentDictionary<string, string> smsCodes = new ConcurrentDictionary<string, string>();
        private static readonly Random random = new Random();
        private static int received;
        private static int messageNumber = 1000;
        private static readonly ConcurrentDictionary<string, ConcurrentDictionary<int, Message>> mailboxes = new ConcurrentDictionary<string, ConcurrentDictionary<int, Message>>();

        private class Message
        {
            public int Id, Submission;
            public DateTime Date;
            public bool IsNew = true;
            public string Text, Protocol;
        }

        public string Prefix { get { return "/portalzp/"; } }

        public void Handle(HttpListenerContext context, string path, string body)
        {
            if (path.EndsWith("/portal_sign.pem", StringComparison.OrdinalIgnoreCase))
            {
                Program.Reply(context, 200, "application/x-pem-file", "-----BEGIN CERTIFICATE-----\n"
                    + Convert.ToBase64String(signing.Value.RawData, Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");
                return;
            }
            string hic = path.Substring(Prefix.Length).Trim('/');
            Match declared = Regex.Match(Encoding.ASCII.GetString(Program.RequestBytes, 0, Math.Min(200, Program.RequestBytes.Length)), "encoding=\"([^\"]+)\"");
            Encoding encoding = declared.Success ? Encoding.GetEncoding(declared.Groups[1].Value) : Encoding.UTF8;
            string text = encoding.GetString(Program.RequestBytes);
            XElement komunikace = XElement.Parse(text.Substring(text.IndexOf("<Komunikace", StringComparison.Ordinal)));
            XElement data = komunikace.Element("Data");
            XElement podpis = komunikace.Element("Podpis"), smsRequest = komunikace.Element("Sms-request"), smsAuth = komunikace.Element("Sms-auth");
            string ucel = (string)data.Attribute("Ucel");
            if (smsRequest != null)
            {
                string login = Login(smsRequest);
                string code = random.Next(100000, 999999).ToString();
                smsCodes[login] = code;
                Console.WriteLine("PortalZP SMS for {0}: {1}", login, code);
                Answer(context, ucel, null, "0", "SMS kód byl odeslán.");
                return;
            }
            string error = null;
            if (podpis != null)
            {
                Match signed = Regex.Match(text, @"<Data(>|\s[^>]*>)[\s\S]*?</Data>");
                try
                {
                    var cms = new SignedCms(new ContentInfo(encoding.GetBytes(signed.Value)), true);
                    cms.Decode(Convert.FromBase64String(podpis.Value.Trim()));
                    cms.CheckSignature(true);
                }
                catch (Exception ex)
                {
                    error = "1";
                    Answer(context, ucel, null, error, "Neplatný podpis podání: " + ex.Message);
                    return;
                }
            }
            else if (smsAuth != null)
            {
                string code;
                if (!smsCodes.TryRemove(Login(smsAuth), out code) || code != (string)smsAuth.Attribute("smskod"))
                {
                    Answer(context, ucel, null, "2", "Neplatný SMS kód.");
                    return;
                }
            }
            else
            {
                Answer(context, ucel, null, "2", "Podání není podepsáno ani ověřeno SMS kódem.");
                return;
            }
            if (ucel == "SCHRANKA")
            {
                Answer(context, ucel, null, "0", null, data.Elements("Soubor").Select(soubor => MailboxAnswer(hic, soubor)).ToArray());
                return;
            }
            int number = Interlocked.Increment(ref received);
            string id = number.ToString();
            var protocol = new StringBuilder();
            protocol.AppendFormat("Protokol o přijetí podání {0} (pojišťovna {1}, účel {2}, jedinečné id {3})\n", id, hic, ucel,
                (string)data.Element("Prihlaseni")?.Attribute("UnikatniInfo"));
            foreach (XElement soubor in data.Elements("Soubor"))
            {
                string format = (string)soubor.Attribute("Format");
                int length = format == "TEXT" ? encoding.GetByteCount(soubor.Value) : Convert.FromBase64String(soubor.Value).Length;
                protocol.AppendFormat("Soubor {0}: {1} bajtů, přijat\n", (string)soubor.Attribute("Jmeno"), length);
            }
            var box = mailboxes.GetOrAdd(hic, h => new ConcurrentDictionary<int, Message>());
            int messageId = Interlocked.Increment(ref messageNumber);
            box[messageId] = new Message { Id = messageId, Submission = number, Date = DateTime.Now, Text = "Protokol o přijetí podání " + id, Protocol = protocol.ToString() };
            Answer(context, ucel, id, "0", protocol.ToString());
        }

        /// <summary>The answer file to one mailbox request file of the insurer.</summary>
        private static XElement MailboxAnswer(string hic, XElement soubor)
        {
            string name = (string)soubor.Attribute("Jmeno");
            string xml = (string)soubor.Attribute("Format") == "TEXT" ? soubor.Value : Encoding.GetEncoding(28592).GetString(Convert.FromBase64String(soubor.Value));
            XElement request = XElement.Parse(xml.Substring(xml.IndexOf('<', xml.StartsWith("<?") ? xml.IndexOf("?>") : 0)));
            var box = mailboxes.GetOrAdd(hic, h => new ConcurrentDictionary<int, Message>());
            XElement answer;
            Message message;
            switch (name)
            {
                case "SCHRANKY.XML":
                    answer = new XElement("schranky", new XElement("schranka", new XAttribute("id", "PODANI"), new XAttribute("nazev", "Podání"),
                        new XAttribute("popis", "Protokoly o přijetí podání"), new XAttribute("celkem", box.Count), new XAttribute("nove", box.Values.Count(m => m.IsNew))));
                    break;
                case "ZPRAVY.XML":
                    bool newOnly = (string)request.Attribute("pouze_nove") == "ANO";
                    string mailboxId = (string)request.Attribute("schranka_id");
                    answer = new XElement("zpravy", new XAttribute("schranka_id", mailboxId), new XAttribute("pouze_nove", newOnly ? "ANO" : "NE"),
                        box.Values.Where(m => mailboxId == "PODANI" && (m.IsNew || !newOnly)).OrderBy(m => m.Id).Select(m => new XElement("zprava", new XAttribute("id", m.Id),
                            new XAttribute("datum", m.Date.ToString("dd.MM.yyyy")), new XAttribute("nova", m.IsNew ? "ANO" : "NE"), new XElement("priloha", new XAttribute("jmeno", "PROTOKOL.TXT")))));
                    break;
                case "ZPRAVA.XML":
                    if (!box.TryGetValue((int)request.Attribute("id"), out message))
                        throw new ArgumentException("Zpráva " + (string)request.Attribute("id") + " ve schránce není.");
                    answer = new XElement("zprava", new XAttribute("id", message.Id), new XAttribute("datum", message.Date.ToString("dd.MM.yyyy")),
                        new XAttribute("nova", message.IsNew ? "ANO" : "NE"), new XAttribute("popis", message.Text), new XAttribute("podani_id", message.Submission),
                        new XElement("priloha", new XAttribute("jmeno", "PROTOKOL.TXT"), new XAttribute("typ", "BASE64"), Convert.ToBase64String(Encoding.GetEncoding(28592).GetBytes(message.Protocol))));
                    break;
                case "PRECTENO.XML":
                    if (box.TryGetValue((int)request.Attribute("id"), out message))
                        message.IsNew = false;
                    answer = new XElement("zprava", new XAttribute("id", (int)request.Attribute("id")), new XAttribute("nova", "NE"));
                    break;
                case "SMAZAT.XML":
                    box.TryRemove((int)request.Attribute("id"), out message);
                    answer = new XElement("zprava", new XAttribute("id", (int)request.Attribute("id")));
                    break;
                default:
                    throw new ArgumentException("Neznámý požadavek na schránky " + name);
            }
            return new XElement("Soubor", new XAttribute("Jmeno", name), new XAttribute("Format", "BASE64"),
                Convert.ToBase64String(Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + answer.ToString(SaveOptions.DisableFormatting))));
        }

        /// <summary>The login attribute: Base64 of its ISO-8859-2 bytes.</summary>
        private static string Login(XElement sms)
        {
            return Encoding.GetEncoding(28592).GetString(Convert.FromBase64String((string)sms.Attribute("login") ?? ""));
        }

        /// <summary>The answer envelope (the protocol file, or the files given); its Data element is signed as it is written (UTF-8).</summary>
        private static void Answer(HttpListenerContext context, string ucel, string id, string error, string protocol, XElement[] files = null)
        {
            var data = new XElement("Data", new XAttribute("Typ", "ODPOVED"), new XAttribute("Ucel", ucel ?? ""));
            if (id != null)
                data.Add(new XAttribute("PZP_IdPodani", id));
            data.Add(new XAttribute("PZP_Chyba", error),
                files ?? new[] { new XElement("Soubor", new XAttribute("Jmeno", "PROTOKOL.TXT"), new XAttribute("Format", "TEXT"), protocol) });
            string dataXml = data.ToString(SaveOptions.DisableFormatting);
            var cms = new SignedCms(new ContentInfo(Encoding.UTF8.GetBytes(dataXml)), true);
            cms.ComputeSignature(new CmsSigner(signing.Value) { IncludeOption = X509IncludeOption.EndCertOnly }, true);
            Program.Reply(context, 200, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Komunikace>" + dataXml
                + "<Podpis>" + Convert.ToBase64String(cms.Encode()) + "</Podpis></Komunikace>");
        }
    }
}
