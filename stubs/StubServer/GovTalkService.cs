// Stand-in for the ČSSZ GovTalk gateway of the sick-leave book (008's CtrFronta: cssz.ENeschopenka.CsszTrans,
// CsszTransNasty, down.ENeschopenka.DownTrans). It has its own encryption certificate, made at start:
// GET /cssz/govtalk/certifikat gives it (DER). POST /cssz/govtalk/submission takes a GovTalkMessage (Class CSSZ_HPN):
// - request/submit: the body (Message/Body, base64) is decrypted with the gateway's key (CMS EnvelopedData) and
//   gunzipped to the FormularHPN; the detached CMS signature (Message/Header/Signature) is checked against it. The
//   form is processed into a ZpracovaniProtokol (protokol/1.0.0): accepted, or rejected with HlavniChyba when the
//   signature does not verify, the form type is unknown, the birth number fails (9 digits, or 10 divisible by 11)
//   or SSZKod is empty. The answer is an acknowledgement with a new CorrelationID and PollInterval 1; an envelope
//   that cannot be opened is answered with qualifier error and GovTalkErrors.
// - poll/submit with the CorrelationID: response with the protocol gzipped and encrypted for the signer's
//   certificate (Message/Body/ProcessingResponse/Data); an unknown id gives error.
// - request/delete with the CorrelationID: forgets it, response.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.X509;

namespace StubServer
{
    public class GovTalkService : IStubService
    {
        public string Prefix => "/cssz/govtalk/";

        private static readonly XNamespace G = "http://www.govtalk.gov.uk/CM/envelope";
        private static readonly XNamespace C = "http://www.cssz.cz/XMLSchema/envelope";
        private static readonly XNamespace H = "http://schemas.cssz.cz/nem/hpn/1.0.0";
        private static readonly XNamespace P = "http://schemas.cssz.cz/epodani/protokol/1.0.0";

        private static readonly AsymmetricCipherKeyPair key = CaService.NewKey();
        private static readonly X509Certificate cert = MakeCert();
        /// <summary>Protocols waiting for their poll: CorrelationID -> protocol encrypted for the sender.</summary>
        private static readonly ConcurrentDictionary<string, byte[]> protokoly = new ConcurrentDictionary<string, byte[]>();

        private static X509Certificate MakeCert()
        {
            var name = new X509Name("CN=CSSZ GovTalk stand-in " + DateTime.UtcNow.ToString("yyyyMMddHHmmss") + ", O=StubServer, C=CZ");
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(new BigInteger(64, CaService.Random).Add(BigInteger.Two));
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generator.SetPublicKey(key.Public);
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.KeyEncipherment | KeyUsage.DataEncipherment));
            return generator.Generate(new Asn1SignatureFactory("SHA256WithRSA", key.Private, CaService.Random));
        }

        public void Handle(HttpListenerContext context, string path, string body)
        {
            if (path.EndsWith("/certifikat", StringComparison.OrdinalIgnoreCase))
            {
                CaService.Binary(context, 200, "application/pkix-cert", cert.GetEncoded());
                return;
            }
            XElement message = XDocument.Parse(body).Root;
            XElement details = message.Element(G + "Header")?.Element(G + "MessageDetails");
            string qualifier = details?.Element(G + "Qualifier")?.Value;
            string function = details?.Element(G + "Function")?.Value;
            string correlationId = details?.Element(G + "CorrelationID")?.Value ?? "";
            XElement answer;
            if (details?.Element(G + "Class")?.Value != "CSSZ_HPN")
                answer = Error(function, correlationId, "1001", "Neznámá třída zprávy.");
            else if (qualifier == "request" && function == "submit")
                answer = Submit(message, function);
            else if (qualifier == "poll")
            {
                byte[] protokol;
                answer = protokoly.TryGetValue(correlationId, out protokol)
                    ? Envelope("response", function, correlationId, new XElement(G + "Body", new XElement(C + "Message",
                        new XElement(C + "Body", new XElement(C + "ProcessingResponse", new XElement(C + "Data",
                            new XAttribute("contentEncoding", "base64"), new XAttribute("compression", "gzip"), new XAttribute("encrypted", "yes"),
                            Convert.ToBase64String(protokol)))))))
                    : Error(function, correlationId, "2001", "Neznámé CorrelationID.");
            }
            else if (qualifier == "request" && function == "delete")
            {
                byte[] protokol;
                answer = protokoly.TryRemove(correlationId, out protokol)
                    ? Envelope("response", function, correlationId)
                    : Error(function, correlationId, "2001", "Neznámé CorrelationID.");
            }
            else
                answer = Error(function, correlationId, "1002", "Nepodporovaný požadavek " + qualifier + "/" + function + ".");
            Program.Reply(context, 200, "text/xml", new XDocument(answer).ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>Opens the submission, processes the form into a protocol for the signer and acknowledges it.</summary>
        private static XElement Submit(XElement message, string function)
        {
            XElement cssz = message.Element(G + "Body")?.Element(C + "Message");
            byte[] obsah, podpis;
            try
            {
                byte[] data = Convert.FromBase64String(cssz.Element(C + "Body").Value);
                podpis = Convert.FromBase64String(cssz.Element(C + "Header").Element(C + "Signature").Value);
                RecipientInformation recipient = new CmsEnvelopedData(data).GetRecipientInfos().GetRecipients().Cast<RecipientInformation>().First();
                obsah = Gunzip(Data(recipient.GetContent(key.Private)));
            }
            catch (Exception ex)
            {
                return Error(function, "", "3001", "Podání nelze otevřít: " + ex.Message);
            }

            X509Certificate signer = null;
            string chyba = null;
            try
            {
                var signed = new CmsSignedData(new CmsProcessableByteArray(obsah), podpis);
                SignerInformation si = signed.GetSignerInfos().GetSigners().Cast<SignerInformation>().First();
                signer = signed.GetCertificates().EnumerateMatches(si.SignerID).First();
                if (!si.Verify(signer) || !signer.IsValidNow)
                    chyba = "Podpis podání neodpovídá obsahu nebo certifikát není platný.";
            }
            catch (Exception ex)
            {
                return Error(function, "", "3002", "Podpis podání nelze ověřit: " + ex.Message);
            }

            XElement formular = XDocument.Load(new MemoryStream(obsah)).Root;
            string typ = (string)formular.Attribute("typFormulare");
            string rc = formular.Element(H + "PojistenecIdentifikace")?.Element(H + "RodneCislo")?.Value ?? "";
            if (chyba == null && (formular.Name != H + "FormularHPN" || (typ != "HPNDil1" && typ != "HPNDil2" && typ != "HPNHOL")))
                chyba = "Neznámý typ formuláře.";
            if (chyba == null && !CsszService.PlatneRc(rc))
                chyba = "Rodné číslo pojištěnce " + rc + " není platné.";
            if (chyba == null && string.IsNullOrWhiteSpace(formular.Element(H + "SSZKod")?.Value))
                chyba = "Není uvedena pobočka ČSSZ (SSZKod).";

            string correlationId = Guid.NewGuid().ToString("N").ToUpperInvariant();
            var protokol = new XElement(P + "ZpracovaniProtokol",
                new XElement(P + "CisloPodani", correlationId),
                new XElement(P + "PodaniZpracovaniVysledek",
                    new XElement(P + "Stav", chyba == null ? "prijato" : "odmitnuto"),
                    chyba == null ? null : new XElement(P + "HlavniChyba", new XElement(P + "Kod", "E1"), new XElement(P + "Text", chyba))));
            var generator = new CmsEnvelopedDataGenerator();
            generator.AddKeyTransRecipient(signer);
            byte[] zasifrovano = generator.Generate(new CmsProcessableByteArray(Gzip(System.Text.Encoding.UTF8.GetBytes(protokol.ToString()))),
                CmsEnvelopedGenerator.DesEde3Cbc).GetEncoded();
            protokoly[correlationId] = zasifrovano;
            return Envelope("acknowledgement", function, correlationId);
        }

        private static XElement Envelope(string qualifier, string function, string correlationId, params object[] content) =>
            new XElement(G + "GovTalkMessage",
                new XElement(G + "EnvelopeVersion", "2.0"),
                new XElement(G + "Header", new XElement(G + "MessageDetails",
                    new XElement(G + "Class", "CSSZ_HPN"),
                    new XElement(G + "Qualifier", qualifier),
                    new XElement(G + "Function", function),
                    new XElement(G + "CorrelationID", correlationId),
                    new XElement(G + "ResponseEndPoint", new XAttribute("PollInterval", "1"), "submission"),
                    new XElement(G + "GatewayTimestamp", DateTime.Now.ToString("s")))),
                new XElement(G + "GovTalkDetails", new XElement(G + "Keys")),
                content);

        private static XElement Error(string function, string correlationId, string number, string text) =>
            SetErrors(Envelope("error", function, correlationId), number, text);

        private static XElement SetErrors(XElement envelope, string number, string text)
        {
            envelope.Element(G + "GovTalkDetails").Add(new XElement(G + "GovTalkErrors", new XElement(G + "Error",
                new XElement(G + "RaisedBy", "Gateway"), new XElement(G + "Number", number), new XElement(G + "Type", "fatal"), new XElement(G + "Text", text))));
            return envelope;
        }

        /// <summary>Windows and Mono encrypt id-data content as a DER OCTET STRING; its octets are the content.</summary>
        private static byte[] Data(byte[] content)
        {
            if (content.Length > 1 && content[0] == 0x04)
            {
                try { return Org.BouncyCastle.Asn1.Asn1OctetString.GetInstance(content).GetOctets(); }
                catch (Exception) { }
            }
            return content;
        }

        private static byte[] Gzip(byte[] data)
        {
            var ms = new MemoryStream();
            using (var gz = new GZipStream(ms, CompressionMode.Compress)) gz.Write(data, 0, data.Length);
            return ms.ToArray();
        }

        private static byte[] Gunzip(byte[] data)
        {
            var ms = new MemoryStream();
            using (var gz = new GZipStream(new MemoryStream(data), CompressionMode.Decompress)) gz.CopyTo(ms);
            return ms.ToArray();
        }
    }
}
