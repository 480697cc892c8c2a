// Stand-in for the VZP B2B web services (003's VZP.CommunicationSession, B2BWSS2 odeslaniZprav): a SOAP POST to
// /vzpb2b/WSSOdeslaniZprav (version 2) or /vzpb2b/WSSOdesliZpravu (version 1: one b2b message, its subject the
// typZpravy) whose body is signed by WS-Security (wsse:BinarySecurityToken with the signer's certificate,
// ds:Signature over the soap:Body referenced by wsu:Id). A missing or broken signature is answered with a SOAP
// fault (HTTP 500, wsse:FailedCheck). Otherwise each request's obsahZpravy (an XML payload with
// idZpravy, e.g. prevzetiSouboruDavekZdravPeceB2BPozadavek) is read; the answer odeslaniZpravOdpoved gives for
// each request the id "B2B-<idZpravy>-<n>" and state 2 (accepted, processed later), or M2 (-2, data error)
// when a payload is no XML or has no idZpravy, M4 (-4, duplicate) for an idZpravy received before. A
// nastaveniB2BUctu(2) request (typZpravy) is checked instead for the switch to SOAP and the certificate change
// (uid, new certificates). Version 1 is answered alike as sendMessageResult (messageId, or refused with the state).
// Answers are signed (WS-Security, a certificate made at start). Other paths give an HTML page, as the portal's front does.
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace StubServer
{
    public class VzpB2bService : IStubService
    {
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string WsseNs = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private const string WsuNs = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        private static readonly XNamespace Wss2 = "http://www.gem.com/b2b/wss/2";
        private static readonly XNamespace B2b = "http://www.gem.com/b2b";
        private static int received;
        private static readonly System.Collections.Generic.HashSet<string> Received = new System.Collections.Generic.HashSet<string>();

        public string Prefix { get { return "/vzpb2b/"; } }

        public void Handle(HttpListenerContext context, string path, string body)
        {
            if (!path.EndsWith("/WSSOdeslaniZprav") && !path.EndsWith("/WSSOdesliZpravu"))
            {
                Program.Reply(context, 200, "text/html", "<html><body><h1>VZP B2B</h1><p>Služba " + path + " neexistuje.</p></body></html>");
                return;
            }
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(Encoding.UTF8.GetString(Program.RequestBytes));
            string failure = CheckSignature(doc);
            if (failure != null)
            {
                Program.Reply(context, 500, "text/xml; charset=utf-8",
                    "<soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body><soap:Fault><faultcode xmlns:wsse=\"" + WsseNs + "\">wsse:FailedCheck</faultcode><faultstring>"
                    + SecurityElement(failure) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>");
                return;
            }
            XElement request = XDocument.Parse(doc.OuterXml).Descendants(XName.Get("Body", SoapNs)).Elements().Single();
            bool v1 = request.Name == B2b + "message";
            string typZpravy = TypZpravy(request, out var pozadavky);
            var answer = new XElement(Wss2 + "odeslaniZpravOdpoved", new XElement(Wss2 + "typZpravy", typZpravy));
            string state = "2";
            foreach (XElement p in pozadavky)
            {
                string id = null;
                try
                {
                    XElement payload = Payload(p);
                    if (typZpravy != null && typZpravy.StartsWith("nastaveniB2BUctu"))
                        id = AccountSettingsId(typZpravy, payload);
                    else
                        id = payload.Descendants().Where(e => e.Name.LocalName == "idZpravy").Select(e => e.Value).FirstOrDefault();
                }
                catch (XmlException) { }
                catch (FormatException) { }
                catch (System.Security.Cryptography.CryptographicException) { }
                if (string.IsNullOrEmpty(id))
                {
                    state = "-2";
                    continue;
                }
                lock (Received)
                    if (!typZpravy.StartsWith("nastaveniB2BUctu") && !Received.Add(typZpravy + "/" + id))
                    {
                        state = "-4";
                        continue;
                    }
                answer.Add(new XElement(Wss2 + "pozadavek", new XAttribute("poradiPozadavku", (string)p.Attribute("poradiPozadavku") ?? "1"),
                    new XElement(Wss2 + "idPozadavku", "B2B-" + id + "-" + Interlocked.Increment(ref received))));
            }
            answer.Add(new XElement(Wss2 + "stavVyrizeniPozadavku", state));
            if (v1)
                answer = new XElement(B2b + "sendMessageResult", state == "2"
                    ? new XElement(B2b + "messageId", answer.Descendants(Wss2 + "idPozadavku").First().Value) : new XElement(B2b + "refused", state));
            Program.Reply(context, 200, "text/xml; charset=utf-8", Signed(answer));
        }

        /// <summary>The typZpravy and the requests of an odeslaniZpravPozadavek (v2), or of one b2b message (v1: its subject, itself).</summary>
        internal static string TypZpravy(XElement request, out XElement[] pozadavky)
        {
            bool v1 = request.Name == B2b + "message";
            pozadavky = v1 ? new[] { request } : request.Elements(Wss2 + "pozadavek").ToArray();
            return v1 ? (string)request.Element(B2b + "subject") : (string)request.Element(Wss2 + "typZpravy");
        }

        /// <summary>A request's XML payload (v2 obsahZpravy, v1 payload; Base64).</summary>
        internal static XElement Payload(XElement p) =>
            XDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)(p.Element(Wss2 + "obsahZpravy") ?? p.Element(B2b + "payload")))).TrimStart('\uFEFF')).Root;

        private static readonly Lazy<X509Certificate2> signing = new Lazy<X509Certificate2>(() =>
        {
            // a key with a short private part does not come back whole from Mono's PKCS#12 import: draw another
            System.Security.Cryptography.RSACryptoServiceProvider key;
            System.Security.Cryptography.RSAParameters k;
            do
            {
                key = new System.Security.Cryptography.RSACryptoServiceProvider(2048);
                k = key.ExportParameters(true);
            }
            while (k.D.Length < k.Modulus.Length || k.DP.Length < k.P.Length || k.DQ.Length < k.P.Length || k.InverseQ.Length < k.P.Length || k.Q.Length < k.P.Length);
            byte[] cer = HttpsPort.Issue("CN=VZP B2B stand-in signature", key, false, 1);
            return new X509Certificate2(HttpsPort.Pkcs12(cer, key, "stand-in"), "stand-in");
        });

        /// <summary>The answer in an envelope whose body the portal signs (WS-Security, its certificate in the token).</summary>
        private static string Signed(XElement answer)
        {
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml("<soap:Envelope xmlns:soap=\"" + SoapNs + "\" xmlns:wsu=\"" + WsuNs + "\"><soap:Header><wsse:Security xmlns:wsse=\"" + WsseNs
                + "\"><wsse:BinarySecurityToken wsu:Id=\"X509Token\">" + Convert.ToBase64String(signing.Value.RawData)
                + "</wsse:BinarySecurityToken></wsse:Security></soap:Header><soap:Body wsu:Id=\"Body\">" + answer + "</soap:Body></soap:Envelope>");
            var signed = new WsuSignedXml(doc) { SigningKey = signing.Value.GetRSAPrivateKey() };
            signed.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            signed.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA256Url;
            var reference = new Reference("#Body") { DigestMethod = SignedXml.XmlDsigSHA256Url };
            reference.AddTransform(new XmlDsigExcC14NTransform());
            signed.AddReference(reference);
            signed.ComputeSignature();
            doc.GetElementsByTagName("Security", WsseNs)[0].AppendChild(doc.ImportNode(signed.GetXml(), true));
            return doc.OuterXml;
        }

        /// <summary>
        /// nastaveniB2BUctu(2): the account switched to SOAP (uvodniKonfigurace/protokol SOAP) and, with
        /// aktualizujB2BCertifikat/zmenaLDAP, the uid and the new certificates (DER); the id names the request
        /// (a setting may be asked for again: no duplicate check).
        /// Null when the payload is not such a request (data error).
        /// </summary>
        private static string AccountSettingsId(string typZpravy, XElement payload)
        {
            if (payload.Name.LocalName != typZpravy + "Pozadavek")
                return null;
            XElement setting = payload.Elements().FirstOrDefault(e => e.Name.LocalName == "nastavB2BKomunikaci");
            XElement protocol = setting == null ? null : setting.Descendants().FirstOrDefault(e => e.Name.LocalName == "protokol");
            if (protocol == null || protocol.Value != "SOAP")
                return null;
            XElement change = setting.Descendants().FirstOrDefault(e => e.Name.LocalName == "zmenaLDAP");
            if (change == null)
                return typZpravy + "-SOAP";
            string uid = change.Elements().Where(e => e.Name.LocalName == "uid").Select(e => e.Value).FirstOrDefault();
            var certificates = change.Elements().Where(e => e.Name.LocalName.StartsWith("novy")).Select(e => new X509Certificate2(Convert.FromBase64String(e.Value))).ToList();
            if (string.IsNullOrEmpty(uid) || certificates.Count == 0)
                return null;
            return typZpravy + "-" + uid + "-" + string.Join("-", certificates.Select(c => c.SerialNumber));
        }

        /// <summary>Null when the body is signed by the certificate of the BinarySecurityToken, else why not.</summary>
        internal static string CheckSignature(XmlDocument doc)
        {
            var nsm = new XmlNamespaceManager(doc.NameTable);
            nsm.AddNamespace("soap", SoapNs);
            nsm.AddNamespace("wsse", WsseNs);
            nsm.AddNamespace("ds", SignedXml.XmlDsigNamespaceUrl);
            var token = doc.SelectSingleNode("/soap:Envelope/soap:Header/wsse:Security/wsse:BinarySecurityToken", nsm);
            var signature = doc.SelectSingleNode("/soap:Envelope/soap:Header/wsse:Security/ds:Signature", nsm) as XmlElement;
            if (token == null || signature == null)
                return "Zpráva není podepsána (WS-Security).";
            var signed = new WsuSignedXml(doc);
            signed.LoadXml(signature);
            var body = (XmlElement)doc.SelectSingleNode("/soap:Envelope/soap:Body", nsm);
            if (signed.SignedInfo.References.Cast<Reference>().All(r => r.Uri != "#" + body.GetAttribute("Id", WsuNs)))
                return "Podpis nepokrývá tělo zprávy.";
            var cert = new X509Certificate2(Convert.FromBase64String(token.InnerText.Trim()));
            return signed.CheckSignature(cert, true) ? null : "Podpis zprávy je neplatný.";
        }

        private static string SecurityElement(string text) => System.Security.SecurityElement.Escape(text);

        /// <summary>SignedXml that finds referenced elements by wsu:Id too.</summary>
        private class WsuSignedXml : SignedXml
        {
            public WsuSignedXml(XmlDocument doc) : base(doc) { }

            public override XmlElement GetIdElement(XmlDocument document, string idValue)
            {
                XmlElement e = base.GetIdElement(document, idValue);
                if (e != null)
                    return e;
                var nsm = new XmlNamespaceManager(document.NameTable);
                nsm.AddNamespace("wsu", WsuNs);
                return document.SelectSingleNode("//*[@wsu:Id='" + idValue + "']", nsm) as XmlElement;
            }
        }
    }
}
