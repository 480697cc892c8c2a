// Stand-in for VZP's alternative portal (003's VZP.AlternativePortal.CommunicationSession, the insurer's
// AlternativePortalUrl): a POST to /vzpalt/<insurer>/ of the envelope <Komunikace><Data Typ="POZADAVEK" Ucel="VYU|ORL">
// <Prihlaseni UnikatniInfo=".."/><Soubor Jmeno=".." Format="TEXT|BASE64">..</Soubor>..</Data><Podpis>..</Podpis>
// with Podpis a Base64 detached CMS signature over the Data element as sent (in the envelope's encoding).
// The answer is <Komunikace><Data Typ="ODPOVED" PZP_IdPodani=".." PZP_Chyba="0"> with a protocol file listing the
// files received, signed (detached CMS) by the portal's own certificate, made at start and served as
// /vzpalt/portal_sign.pem (the insurer's AlternativePortalResponseSignatureCertificateURL). A missing or bad
// signature is answered with PZP_Chyba 1 and no id.
using System;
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
    public class VzpAltPortalService : IStubService
    {
        private static readonly Lazy<X509Certificate2> signing = new Lazy<X509Certificate2>(() =>
        {
            var key = StandInKey.New();
            byte[] cer = HttpsPort.Issue("CN=VZP alternative portal stand-in signature", key, false, 1);
            return new X509Certificate2(HttpsPort.Pkcs12(cer, key, "stand-in"), "stand-in");
        });
        private static int received;

        public string Prefix { get { return "/vzpalt/"; } }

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
            string ucel = (string)data.Attribute("Ucel");
            XElement podpis = komunikace.Element("Podpis");
            string signer;
            try
            {
                if (podpis == null)
                    throw new CryptographicException("chybí podpis");
                var cms = new SignedCms(new ContentInfo(encoding.GetBytes(Regex.Match(text, @"<Data(>|\s[^>]*>)[\s\S]*?</Data>").Value)), true);
                cms.Decode(Convert.FromBase64String(podpis.Value.Trim()));
                cms.CheckSignature(true);
                signer = cms.SignerInfos[0].Certificate.GetNameInfo(X509NameType.SimpleName, false);
            }
            catch (Exception ex)
            {
                Answer(context, ucel, null, "1", "Neplatný podpis podání: " + ex.Message);
                return;
            }
            string id = string.Format("VZPA-{0}-{1:yyyyMMdd}-{2:D4}", hic, DateTime.Now, Interlocked.Increment(ref received));
            var protocol = new StringBuilder();
            protocol.AppendFormat("Protokol o přijetí podání {0} alternativním portálem (pojišťovna {1}, účel {2}, podepsal {3})\n", id, hic, ucel, signer);
            foreach (XElement soubor in data.Elements("Soubor"))
            {
                string format = (string)soubor.Attribute("Format");
                int length = format == "TEXT" ? encoding.GetByteCount(soubor.Value) : Convert.FromBase64String(soubor.Value).Length;
                protocol.AppendFormat("Soubor {0}: {1} bajtů, přijat\n", (string)soubor.Attribute("Jmeno"), length);
            }
            Answer(context, ucel, id, "0", protocol.ToString());
        }

        /// <summary>The answer envelope; its Data element is signed as it is written (UTF-8).</summary>
        private static void Answer(HttpListenerContext context, string ucel, string id, string error, string protocol)
        {
            var data = new XElement("Data", new XAttribute("Typ", "ODPOVED"), new XAttribute("Ucel", ucel ?? ""));
            if (id != null)
                data.Add(new XAttribute("PZP_IdPodani", id));
            data.Add(new XAttribute("PZP_Chyba", error),
                new XElement("Soubor", new XAttribute("Jmeno", "PROTOKOL.TXT"), new XAttribute("Format", "TEXT"), protocol));
            string dataXml = data.ToString(SaveOptions.DisableFormatting);
            var cms = new SignedCms(new ContentInfo(Encoding.UTF8.GetBytes(dataXml)), true);
            cms.ComputeSignature(new CmsSigner(signing.Value) { IncludeOption = X509IncludeOption.EndCertOnly }, true);
            Program.Reply(context, 200, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Komunikace>" + dataXml
                + "<Podpis>" + Convert.ToBase64String(cms.Encode()) + "</Podpis></Komunikace>");
        }
    }
}
