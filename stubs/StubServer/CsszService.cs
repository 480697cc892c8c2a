// Stand-in for the ČSSZ sick-leave B2B SOAP services (IkreDpn*) as the VALVIVEX server passes them on
// (server route of 005 valvivex.eNeschopenka, ServerID 3/-3: POST https://ServerName:ServerPort/eneschopenka/Dpn<operation>).
// The answer is <root>Odpoved with OdpovedHlavicka (PozadavekId of the request, a new OdpovedId, Status OK),
// AplikacniStatus and OdpovedData, computed from the request: submissions (PripravPodani*) are kept for the run
// under a decision number (CisloRozhodnuti, the one sent or a new one) with the time received (to the tick: the
// module keys a case's submissions by it); the lookups (Vrat*) search them by RodneCislo, CisloRozhodnuti, Icpe,
// IdPodani and the TypPodani asked. The submission lists of the service IkreDpnVratPodani (VratPodaniPripadu,
// ...DleRc, ...DleIcpe) answer as IkreDpnVratPodaniOdpoved:
// CelkovyPocetZaznamu and PodaniDpn (IdPodani, TypPodani RDPN1/HOL/..., StavPodani ZPR: each is processed at
// once, DatumPrijeti, CisloRozhodnuti); ICPE of an ICO are created, listed and cancelled. Application
// errors (AplikacniStatus CHYBA): a birth number that is not 9-10 digits or, with 10 digits, not divisible by 11
// (NEPLATNE_RC); an ICPE that is not 8 digits (NEPLATNE_ICPE); nothing found (NENALEZEN_ZADNY_ZAZNAM).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace StubServer
{
    public class CsszService : IStubService
    {
        public virtual string Prefix => "/eneschopenka/Dpn";

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly object gate = new object();
        private static readonly List<XElement> podani = new List<XElement>();
        private static readonly Dictionary<string, HashSet<string>> icpeDleIco = new Dictionary<string, HashSet<string>>();
        private static int dalsiCislo = 1;

        public void Handle(HttpListenerContext context, string path, string body)
        {
            XElement request = XDocument.Parse(body).Root.Element(Soap + "Body").Elements().First();
            XNamespace urn = request.Name.Namespace;
            XElement data = Strip(request.Elements().FirstOrDefault(e => e.Name.LocalName == "PozadavekData")) ?? new XElement("PozadavekData");
            XElement hlavicka = Strip(request.Elements().FirstOrDefault(e => e.Name.LocalName == "PozadavekHlavicka")) ?? new XElement("PozadavekHlavicka");
            string operation = request.Name.LocalName.Substring("Ikre".Length);
            // the submission lists answer under their service's name
            string koren = operation.StartsWith("DpnVratPodani", StringComparison.Ordinal) ? "IkreDpnVratPodani" : request.Name.LocalName;

            string chyba = null;
            XElement odpovedData;
            lock (gate)
                odpovedData = Answer(operation, data, hlavicka, ref chyba);

            var odpoved = new XElement(urn + (koren + "Odpoved"),
                new XElement(urn + "OdpovedHlavicka",
                    new XElement(urn + "OdpovedInfo",
                        new XElement(urn + "PozadavekId", (string)hlavicka.Descendants("PozadavekId").FirstOrDefault()),
                        new XElement(urn + "OdpovedId", Guid.NewGuid().ToString()),
                        new XElement(urn + "Status", new XElement(urn + "VysledekKod", "OK"))),
                    new XElement(urn + "JednotneEvidencniCislo", Guid.NewGuid().ToString())),
                new XElement(urn + "AplikacniStatus",
                    new XElement(urn + "VysledekKod", chyba == null ? "OK" : "CHYBA"),
                    chyba == null ? null : new XElement(urn + "VysledekDetail",
                        new XElement(urn + "ChybaSubKod", chyba),
                        new XElement(urn + "Popis", "Požadavek nebyl zpracován: " + chyba))),
                chyba == null ? Namespaced(odpovedData, urn) : null);
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soap), new XElement(Soap + "Body", odpoved));
            Program.Reply(context, 200, "text/xml", envelope.ToString(SaveOptions.DisableFormatting));
        }

        private static XElement Answer(string operation, XElement data, XElement hlavicka, ref string chyba)
        {
            string rc = Value(data, "RodneCislo") ?? Value(data, "Rc");
            if (rc != null && !PlatneRc(rc)) { chyba = "NEPLATNE_RC"; return null; }
            string icpe = Value(data, "Icpe");
            if (icpe != null && !(icpe.Length == 8 && icpe.All(char.IsDigit))) { chyba = "NEPLATNE_ICPE"; return null; }
            string ico = Value(hlavicka, "ICO") ?? Value(data, "Ico") ?? "";
            var result = new XElement("OdpovedData");

            if (operation == "DpnTestService")
                return result.AddAndReturn(new XElement("Cas", DateTime.Now.ToString("s")));
            if (operation.StartsWith("DpnPripravPodani", StringComparison.Ordinal))
            {
                string typ = operation.Substring("DpnPripravPodani".Length);
                XElement formular = data.Elements().FirstOrDefault(e => e.Name.LocalName.StartsWith("Podani", StringComparison.Ordinal)) ?? data;
                string cislo = Value(data, "CisloRozhodnuti") ?? string.Format("E{0:D9}", dalsiCislo++);
                string id = (podani.Count + 1).ToString();
                podani.Add(new XElement("Podani" + typ, new XAttribute("id", id), new XAttribute("cislo", cislo), new XAttribute("icpe", Value(hlavicka, "KlientId") ?? ""),
                    new XAttribute("prijato", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffffff")),
                    formular.Elements().Where(e => e.Name.LocalName != "CisloRozhodnuti"), new XElement("CisloRozhodnuti", cislo)));
                return result.AddAndReturn(new XElement("IdPodani", id), new XElement("CisloRozhodnuti", cislo));
            }
            if (operation == "DpnVytvorIcpe" || operation == "DpnVratIcpe" || operation == "DpnZneplatniIcpe")
            {
                HashSet<string> seznam;
                if (!icpeDleIco.TryGetValue(ico, out seznam)) icpeDleIco[ico] = seznam = new HashSet<string>();
                if (operation == "DpnVytvorIcpe")
                {
                    string nove = icpe ?? (ico.PadLeft(6, '0').Substring(0, 6) + (seznam.Count + 1).ToString("D2"));
                    seznam.Add(nove);
                    return result.AddAndReturn(new XElement("Icpe", nove));
                }
                if (operation == "DpnZneplatniIcpe")
                {
                    if (icpe == null || !seznam.Remove(icpe)) { chyba = "NENALEZEN_ZADNY_ZAZNAM"; return null; }
                    return result.AddAndReturn(new XElement("Icpe", icpe));
                }
                return result.AddAndReturn(seznam.Select(i => new XElement("Icpe", i)));
            }

            // the lookups: submissions matching every key given
            string cisloRozhodnuti = Value(data, "CisloRozhodnuti");
            string idPodani = Value(data, "IdPodani");
            List<string> typy = data.Elements("TypPodani").Select(e => e.Value.ToUpperInvariant()).ToList();
            List<XElement> nalezene = podani.Where(p =>
                (rc == null || Value(p, "RodneCislo") == rc)
                && (cisloRozhodnuti == null || (string)p.Attribute("cislo") == cisloRozhodnuti)
                && (icpe == null || (string)p.Attribute("icpe") == icpe)
                && (idPodani == null || (string)p.Attribute("id") == idPodani)
                && (typy.Count == 0 || typy.Contains(Typ(p)))).ToList();
            if (nalezene.Count == 0) { chyba = "NENALEZEN_ZADNY_ZAZNAM"; return null; }

            switch (operation)
            {
                case "DpnVratAdresuPojistence":
                    return result.AddAndReturn(nalezene.Last().Descendants().FirstOrDefault(e => e.Name.LocalName == "Pojistenec"));
                case "DpnVratZamestnavatelePojistence":
                    return result.AddAndReturn(nalezene.SelectMany(p => p.Descendants().Where(e => e.Name.LocalName == "Zamestnavatel")));
                case "DpnVratDetailPripadu":
                    XElement prvni = nalezene.First();
                    return result.AddAndReturn(
                        new XElement("DetailPripaduDpn", new XElement("CisloRozhodnuti", (string)prvni.Attribute("cislo")),
                            prvni.Descendants().FirstOrDefault(e => e.Name.LocalName == "Pojistenec"),
                            new XElement("PocetPodani", nalezene.Count)),
                        new XElement("NezpracovanaPodani", nalezene.Select(Bez)));
                case "DpnVratDetailPodani":
                    return result.AddAndReturn(Bez(nalezene.First()));
                case "DpnVratNotifikace":
                    return result.AddAndReturn(nalezene.Select(p => new XElement("Notifikace",
                        new XElement("NotifikaceId", "N" + (string)p.Attribute("id")), new XElement("CisloRozhodnuti", (string)p.Attribute("cislo")))));
                case "DpnPotvrdNotifikace":
                    return result.AddAndReturn(new XElement("PocetPotvrzenych", data.Descendants().Count(e => e.Name.LocalName == "NotifikaceId")));
                default:
                    // VratPripady*, VratCiziPripad*, VratPripadDleCislaRozhodnuti, VratNeukonceneDpn*, VratPodani*
                    if (operation.Contains("Podani"))
                        return result.AddAndReturn(new XElement("CelkovyPocetZaznamu", nalezene.Count), nalezene.Select(p => new XElement("PodaniDpn",
                            new XElement("IdPodani", (string)p.Attribute("id")), new XElement("TypPodani", Typ(p)), new XElement("StavPodani", "ZPR"),
                            new XElement("DatumPrijeti", (string)p.Attribute("prijato")), new XElement("CisloRozhodnuti", (string)p.Attribute("cislo")))));
                    return result.AddAndReturn(nalezene.GroupBy(p => (string)p.Attribute("cislo")).Select(g => new XElement("Pripad",
                        new XElement("CisloRozhodnuti", g.Key), new XElement("Icpe", (string)g.First().Attribute("icpe")),
                        g.First().Descendants().FirstOrDefault(e => e.Name.LocalName == "Pojistenec"))));
            }
        }

        /// <summary>9 digits, or 10 digits divisible by 11 (the slash is ignored).</summary>
        internal static bool PlatneRc(string rc)
        {
            rc = rc.Replace("/", "");
            if (!rc.All(char.IsDigit) || (rc.Length != 9 && rc.Length != 10)) return false;
            // A ten-digit number passes only when it is divisible by 11. So the older ten-digit
            // birth numbers are answered NEPLATNE_RC, although the birth-number rule accepts them:
            // these are the numbers whose first nine digits leave 10 modulo 11 and whose check
            // digit is 0. Nine digits pass with no check on the birth date they encode.
            return rc.Length == 9 || long.Parse(rc) % 11 == 0;
        }

        private static string Value(XElement element, string name) =>
            element.Descendants().FirstOrDefault(e => e.Name.LocalName == name && !e.HasElements)?.Value;

        private static XElement Bez(XElement p) => new XElement(p.Name, p.Elements());

        /// <summary>The type code of a kept submission (PodaniRdpn1: RDPN1).</summary>
        private static string Typ(XElement p) => p.Name.LocalName.Substring("Podani".Length).ToUpperInvariant();

        private static XElement Strip(XElement element) =>
            element == null ? null : new XElement(element.Name.LocalName, element.Attributes().Where(a => !a.IsNamespaceDeclaration), element.Nodes().Select(n => n is XElement e ? Strip(e) : n));

        private static XElement Namespaced(XElement element, XNamespace ns) =>
            element == null ? null : new XElement(ns + element.Name.LocalName, element.Nodes().Select(n => n is XElement e ? Namespaced(e, ns) : n));
    }

    internal static class XElementExtensions
    {
        public static XElement AddAndReturn(this XElement element, params object[] content)
        {
            element.Add(content);
            return element;
        }
    }
}
