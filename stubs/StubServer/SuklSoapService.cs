// Common part of the SÚKL SOAP stand-ins (SuklErpService.cs, SuklEockoService.cs, SuklEpoukazService.cs),
// reached as /sukl/<service>-[test]invoke/<SSL thumbprint>. A request <X>Dotaz gets <X>Odpoved in its namespace;
// its Zprava carries ID_Podani = the request's ID_Zpravy. A signature present is checked (and required for the
// operations a service names, unless the caller sends a SÚKL token); a bad one gives a SOAP fault. What was issued
// is kept (in memory, per service) for reads, changes, cancels, lists and PDFs; a SÚKL error is a SOAP
// fault with detail/Chyba/Kod and Popis (D001 unknown document, D002 not cancelled, D003 cancelled).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace StubServer
{
    public abstract class SuklSoapService : IStubService
    {
        private static readonly XNamespace S = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>Documents issued per service, by their ID; a cancelled one has a DatumZruseni element.</summary>
        private static readonly ConcurrentDictionary<Type, ConcurrentDictionary<string, XElement>> stores = new ConcurrentDictionary<Type, ConcurrentDictionary<string, XElement>>();

        private ConcurrentDictionary<string, XElement> store => stores.GetOrAdd(GetType(), t => new ConcurrentDictionary<string, XElement>(StringComparer.OrdinalIgnoreCase));

        public abstract string Prefix { get; }

        /// <summary>The element that identifies a document of this service.</summary>
        protected abstract string IdName { get; }

        /// <summary>Operations (Dotaz without the suffix) whose request must be signed.</summary>
        protected abstract string[] Signed { get; }

        private class SuklFault : Exception
        {
            public readonly string Kod;

            public SuklFault(string kod, string popis) : base(popis) { Kod = kod; }
        }

        public void Handle(HttpListenerContext context, string path, string body)
        {
            XElement answer;
            int status = 200;
            try
            {
                var doc = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
                doc.LoadXml(body);
                var dotaz = doc.DocumentElement?.SelectSingleNode("*[local-name()='Body']/*") as XmlElement;
                if (dotaz == null || !dotaz.LocalName.EndsWith("Dotaz"))
                    throw new SuklFault("E001", "Požadavek neobsahuje element ...Dotaz.");
                string op = dotaz.LocalName.Substring(0, dotaz.LocalName.Length - "Dotaz".Length);
                bool token = (context.Request.Headers["Authorization"] ?? "").StartsWith("Bearer ");
                CheckSignature(dotaz, Signed.Contains(op) && !token);
                XElement request = XElement.Parse(dotaz.OuterXml);
                XNamespace ns = request.Name.Namespace;
                var odpoved = new XElement(ns + (op + "Odpoved"));
                XElement zprava = Child(request, "Zprava");
                if (zprava != null)
                    odpoved.Add(new XElement(ns + "Zprava",
                        new XElement(ns + "ID_Zpravy", Guid.NewGuid()),
                        new XElement(ns + "ID_Podani", (string)Child(zprava, "ID_Zpravy")),
                        new XElement(ns + "Verze", (string)Child(zprava, "Verze")),
                        new XElement(ns + "Odeslano", DateTime.Now.ToString("o"))));
                foreach (XElement e in Answer(op, request))
                    odpoved.Add(InNamespace(e, ns));
                answer = odpoved;
            }
            catch (Exception ex)
            {
                status = 500;
                var fault = ex as SuklFault ?? new SuklFault("E000", ex.Message);
                answer = new XElement(S + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", fault.Message),
                    new XElement("detail", new XElement("Chyba", new XElement("Kod", fault.Kod), new XElement("Popis", fault.Message))));
            }
            var envelope = new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", S), new XElement(S + "Body", answer));
            Program.Reply(context, status, "text/xml", envelope.ToString(SaveOptions.DisableFormatting));
        }

        private static void CheckSignature(XmlElement dotaz, bool required)
        {
            var signature = dotaz.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (signature.Count == 0)
            {
                if (required) throw new SuklFault("E010", "Požadavek není podepsán.");
                return;
            }
            var signedDoc = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
            signedDoc.AppendChild(signedDoc.ImportNode(dotaz, true));
            var signedXml = new SignedXml(signedDoc);
            signedXml.LoadXml((XmlElement)signedDoc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            if (!signedXml.CheckSignature())
                throw new SuklFault("E011", "Podpis požadavku není platný.");
        }

        /// <summary>The answer's content for operation op (the verb decides) from the request and the store.</summary>
        protected virtual IEnumerable<XElement> Answer(string op, XElement request)
        {
            XElement document = request.Elements().FirstOrDefault(e => e.Name.LocalName != "Zprava" && e.Name.LocalName != "Signature");
            string id = (string)request.Descendants().FirstOrDefault(e => e.Name.LocalName == IdName);
            XElement stored = id == null ? null : store.TryGetValue(id, out XElement s) ? s : throw new SuklFault("D001", "Doklad " + id + " nebyl nalezen.");
            if (op.StartsWith("AppPing"))
                return Enumerable.Empty<XElement>();
            if (op == "AppInfo")
                return new[] { new XElement("Aplikace", GetType().Name), new XElement("Verze", GetType().Assembly.GetName().Version), new XElement("Cas", DateTime.Now.ToString("o")) };
            if ((op.StartsWith("Zaloz") || op.StartsWith("Pripoj")) && stored == null)
            {
                if (document == null) throw new SuklFault("E002", "Požadavek neobsahuje doklad.");
                id = Guid.NewGuid().ToString("N").Substring(0, 12).ToUpperInvariant();
                stored = new XElement(Plain(document));
                stored.AddFirst(new XElement(IdName, id));
                store[id] = stored;
                return new[] { stored };
            }
            if (op.StartsWith("Priprava") && stored == null)
                return document == null ? Enumerable.Empty<XElement>() : new[] { Plain(document) };
            if (op.StartsWith("NacteniInformaceOZrusenem"))
            {
                if (Child(Required(stored, id), "DatumZruseni") == null) throw new SuklFault("D002", "Doklad " + id + " není zrušen.");
                return new[] { stored };
            }
            if (stored != null && Child(stored, "DatumZruseni") != null)
                throw new SuklFault("D003", "Doklad " + id + " byl zrušen.");
            if (op.StartsWith("Zmen"))
            {
                foreach (XElement leaf in Plain(document ?? new XElement("x")).Descendants().Where(e => !e.HasElements && e.Name.LocalName != IdName))
                {
                    XElement old = Required(stored, id).Descendants(leaf.Name).FirstOrDefault();
                    if (old != null) old.Value = leaf.Value;
                    else stored.Add(leaf);
                }
                return new[] { stored };
            }
            if (op.StartsWith("Zrus"))
            {
                Required(stored, id).Add(new XElement("DatumZruseni", DateTime.Now.ToString("o")));
                return new[] { new XElement(stored.Name, new XElement(IdName, id), Child(stored, "DatumZruseni")) };
            }
            // Reads and lists: the document asked for by its ID, else every kept one that holds all the request's values.
            List<XElement> found = stored != null ? new List<XElement> { stored } : Matching(document).ToList();
            if (op.StartsWith("Stazeni"))
                return new[] { new XElement("Dokument", Convert.ToBase64String(Pdf(op, found))) };
            return found;
        }

        /// <summary>The kept documents that hold every value (element name and text) of the request document.</summary>
        protected IEnumerable<XElement> Matching(XElement document)
        {
            var values = document == null ? new List<XElement>() : Plain(document).Descendants().Where(e => !e.HasElements && e.Value != "").ToList();
            return store.Values.Where(d => Child(d, "DatumZruseni") == null
                && values.All(v => d.Descendants(v.Name).Any(e => e.Value == v.Value)));
        }

        private static XElement Required(XElement stored, string id) =>
            stored ?? throw new SuklFault("E003", "Požadavek neobsahuje identifikátor dokladu.");

        protected static XElement Child(XElement e, string name) => e?.Elements().FirstOrDefault(c => c.Name.LocalName == name);

        /// <summary>A copy without namespaces.</summary>
        protected static XElement Plain(XElement e) =>
            new XElement(e.Name.LocalName, e.Attributes().Where(a => !a.IsNamespaceDeclaration), e.Nodes().Select(n => n is XElement c ? Plain(c) : n));

        private static XElement InNamespace(XElement e, XNamespace ns) =>
            new XElement(ns + e.Name.LocalName, e.Nodes().Select(n => n is XElement c ? InNamespace(c, ns) : n));

        /// <summary>A one-page PDF listing the documents' values, line by line.</summary>
        protected static byte[] Pdf(string title, IEnumerable<XElement> documents)
        {
            var lines = new List<string> { title };
            foreach (XElement d in documents)
                lines.AddRange(d.Descendants().Where(e => !e.HasElements).Select(e => e.Name.LocalName + ": " + e.Value));
            var text = new StringBuilder("BT /F1 10 Tf 40 800 Td 12 TL");
            foreach (string line in lines.Take(60))
                text.Append(" (").Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '");
            text.Append(" ET");
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + Encoding.GetEncoding(1252).GetByteCount(text.ToString()) + " >>\nstream\n" + text + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(Encoding.GetEncoding(1252).GetByteCount(pdf.ToString()));
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = Encoding.GetEncoding(1252).GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.GetEncoding(1252).GetBytes(pdf.ToString());
        }
    }
}
