// Stand-in for the insurer's (VZP) B2B SOAP services of eKontrol that 003's ClientContext calls at
// {B2BUrl}<service>: stavPojisteniB2B, stavSmlouvyICPICPPB2B, infoRegPojKeKapitaciB2B,
// registracePojistencePZSB2B, overeniPoskytnutePeceB2B. It answers from the request against its own small
// register of insured persons, capitation registrations, provided care and contracted workplaces:
// a birth number that fails the modulo-11 rule is an input error, a valid one that the register lacks is
// not insured; periods are checked against the date asked for. Set B2BUrl to http://127.0.0.1:<port>/B2BProxy/HttpProxy/.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;

namespace StubServer
{
    public class EKontrolService : IStubService
    {
        public string Prefix => "/B2BProxy/HttpProxy/";

        private class Pojistenec
        {
            public string Cislo, Prijmeni, Pojistovna;
            public DateTime PojistenOd, PojistenDo;
            public string ICZ, ICP, NazevSZZ, NazevICP, Odbornost;
            public DateTime RegistraceOd, RegistraceDo;
            public string[] Pece; // kód|datum|IČP
        }

        /// <summary>
        /// Only these two birth numbers are known to the stub. Any other number that passes
        /// PlatneRC gets stav N from StavPojisteni and stavVyrizeniPozadavku 0 from the other
        /// services. The real insurer's service looks the person up in its own register of insured
        /// persons.
        /// </summary>
        private static readonly Pojistenec[] register =
        {
            new Pojistenec { Cislo = "8001011238", Prijmeni = "NOVÁK", Pojistovna = "111", PojistenOd = new DateTime(1980, 1, 1), PojistenDo = DateTime.MaxValue,
                ICZ = "12345001", ICP = "12345678", NazevSZZ = "MUDr. Jan Dvořák", NazevICP = "Praktický lékař Dvořák", Odbornost = "001",
                RegistraceOd = new DateTime(2015, 3, 1), RegistraceDo = DateTime.MaxValue, Pece = new[] { "01021|2024-02-12|12345678", "01023|2024-05-20|12345678" } },
            new Pojistenec { Cislo = "7552150001", Prijmeni = "SVOBODOVÁ", Pojistovna = "111", PojistenOd = new DateTime(1975, 2, 15), PojistenDo = new DateTime(2022, 6, 30),
                ICZ = "22222001", ICP = "22222222", NazevSZZ = "MUDr. Eva Malá", NazevICP = "Ordinace Malá", Odbornost = "002",
                RegistraceOd = new DateTime(2010, 1, 1), RegistraceDo = new DateTime(2022, 6, 30), Pece = new string[0] },
        };

        private static readonly string[][] smlouvy =
        {
            // IČP, odbornost, od, do, zařízení, pracoviště, ulice, místo, PSČ, lékař
            new[] { "12345678", "001", "2015-01-01", "2030-12-31", "Zdravotní středisko Vinohrady", "Praktický lékař Dvořák", "Korunní 1", "Praha", "12000", "Dvořák Jan" },
        };

        public void Handle(HttpListenerContext context, string path, string body)
        {
            string service = path.Substring(Prefix.Length).Trim('/');
            if (context.Request.HttpMethod != "POST")
            {
                Program.Reply(context, 405, "text/html", "<html><body><h1>405</h1><p>" + service + " accepts SOAP POST only</p></body></html>");
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(body);
            XmlElement req = doc.SelectSingleNode("/*[local-name()='Envelope']/*[local-name()='Body']/*") as XmlElement;
            if (req == null)
            {
                Fault(context, "Empty SOAP body");
                return;
            }
            string ns = req.NamespaceURI;
            string answer;
            switch (service)
            {
                case "stavPojisteniB2B": answer = StavPojisteni(req); break;
                case "stavSmlouvyICPICPPB2B": answer = StavSmlouvy(req); break;
                case "infoRegPojKeKapitaciB2B": answer = Kapitace(req); break;
                case "registracePojistencePZSB2B": answer = Registrace(req); break;
                case "overeniPoskytnutePeceB2B": answer = OvereniPece(req); break;
                default: Fault(context, "Unknown service " + service); return;
            }
            Program.Reply(context, 200, "text/xml",
                "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + answer.Replace("<r ", "<").Replace("NS", ns) + "</soap:Body></soap:Envelope>");
        }

        private static void Fault(HttpListenerContext context, string text)
        {
            Program.Reply(context, 500, "text/xml", "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault><faultcode>soap:Client</faultcode><faultstring>"
                + SecurityElement(text) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>");
        }

        private static string SecurityElement(string s) => System.Security.SecurityElement.Escape(s ?? "");
        private static string Val(XmlElement e, string name) => e.SelectSingleNode(".//*[local-name()='" + name + "']")?.InnerText;
        private static DateTime Date(XmlElement e, string name) => DateTime.ParseExact(Val(e, name), "yyyy-MM-dd", CultureInfo.InvariantCulture);
        private static string D(DateTime d) => d == DateTime.MaxValue ? "3000-01-01" : d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        private static string El(string name, string value) => value == null ? "" : "<" + name + ">" + SecurityElement(value) + "</" + name + ">";

        /// <summary>Rodné číslo: 9 číslic (do 1953) nebo 10 číslic dělitelných 11 (zbytek 10 prvních devíti číslic a poslední 0).</summary>
        private static bool PlatneRC(string rc)
        {
            if (rc == null || !rc.All(char.IsDigit) || (rc.Length != 9 && rc.Length != 10)) return false;
            if (rc.Length == 9) return true;
            long n = long.Parse(rc, CultureInfo.InvariantCulture);
            return n % 11 == 0 || (long.Parse(rc.Substring(0, 9), CultureInfo.InvariantCulture) % 11 == 10 && rc[9] == '0');
        }

        private static Pojistenec Najdi(string cislo) => register.FirstOrDefault(p => p.Cislo == cislo);

        private static string StavPojisteni(XmlElement req)
        {
            string cislo = Val(req, "cisloPojistence");
            DateTime k = Date(req, "kDatu");
            string prijmeni = Val(req, "prijmeni");
            if (!PlatneRC(cislo)) return "<r stavPojisteniB2BOdpoved xmlns=\"NS\"><stavVyrizeniPozadavku>0</stavVyrizeniPozadavku></stavPojisteniB2BOdpoved>";
            Pojistenec p = Najdi(cislo);
            string stav, kod = null, kodPoj = null;
            if (p == null || (!String.IsNullOrEmpty(prijmeni) && !String.Equals(prijmeni, p.Prijmeni, StringComparison.CurrentCultureIgnoreCase)))
                stav = "N"; // nenalezen v registru
            else if (k >= p.PojistenOd && k <= p.PojistenDo)
            { stav = "P"; kod = p.Pojistovna; kodPoj = "0"; }
            else
            { stav = "U"; kod = p.Pojistovna; kodPoj = "9"; } // pojištění k datu ukončeno / nezahájeno
            return "<r stavPojisteniB2BOdpoved xmlns=\"NS\"><stavVyrizeniPozadavku>1</stavVyrizeniPozadavku><stavPojisteni>"
                + El("stav", stav) + El("kodPojistovny", kod) + El("nazevPojistovny", kod == "111" ? "Všeobecná zdravotní pojišťovna ČR" : null) + El("pojisteniKod", kodPoj)
                + "</stavPojisteni></stavPojisteniB2BOdpoved>";
        }

        private static string StavSmlouvy(XmlElement req)
        {
            string icp = Val(req, "ICP_ICPP");
            DateTime k = Date(req, "kDatu");
            string[] s = smlouvy.FirstOrDefault(x => x[0] == icp.PadLeft(8, '0'));
            if (s == null || k < DateTime.Parse(s[2], CultureInfo.InvariantCulture) || k > DateTime.Parse(s[3], CultureInfo.InvariantCulture))
                return "<r stavSmlouvyICPICPPB2BOdpoved xmlns=\"NS\"><stavVyrizeniPozadavku>0</stavVyrizeniPozadavku></stavSmlouvyICPICPPB2BOdpoved>";
            return "<r stavSmlouvyICPICPPB2BOdpoved xmlns=\"NS\"><stavVyrizeniPozadavku>1</stavVyrizeniPozadavku><stavSmlouvyPZP>"
                + El("odbornost", s[1]) + El("datumOd", s[2]) + El("datumDo", s[3]) + El("nazevZZ", s[4]) + El("nazevP", s[5])
                + El("ulice", s[6]) + El("misto", s[7]) + El("psc", s[8]) + El("prijmeniJmeno", s[9]) + "</stavSmlouvyPZP></stavSmlouvyICPICPPB2BOdpoved>";
        }

        private static string Kapitace(XmlElement req)
        {
            string cislo = Val(req, "cisloPojistence");
            DateTime k = Date(req, "kDatu");
            if (!PlatneRC(cislo)) return "<r infoRegPojKeKapitaciB2BOdpoved xmlns=\"NS\"><stavVyrizeniPozadavku>-2</stavVyrizeniPozadavku></infoRegPojKeKapitaciB2BOdpoved>";
            Pojistenec p = Najdi(cislo);
            if (p == null || k < p.RegistraceOd || k > p.RegistraceDo)
                return "<r infoRegPojKeKapitaciB2BOdpoved xmlns=\"NS\"><stavVyrizeniPozadavku>0</stavVyrizeniPozadavku></infoRegPojKeKapitaciB2BOdpoved>";
            return "<r infoRegPojKeKapitaciB2BOdpoved xmlns=\"NS\"><stavVyrizeniPozadavku>1</stavVyrizeniPozadavku><kapitace>"
                + El("ICZ", p.ICZ) + El("ICP", p.ICP) + El("nazevSZZ", p.NazevSZZ) + "<zdravotniPojistovna>" + El("kod", p.Pojistovna) + "</zdravotniPojistovna>"
                + "<odbornost>" + El("kod", p.Odbornost) + "</odbornost>" + El("datumRegistrace", D(p.RegistraceOd)) + "</kapitace></infoRegPojKeKapitaciB2BOdpoved>";
        }

        private static string Registrace(XmlElement req)
        {
            string cislo = Val(req, "cisloPojistence");
            DateTime k = Date(req, "kDatu");
            if (!PlatneRC(cislo)) return "<r registracePojistencePZSB2BOdpoved xmlns=\"NS\"><stavVyrizeniPozadavku>-2</stavVyrizeniPozadavku></registracePojistencePZSB2BOdpoved>";
            Pojistenec p = Najdi(cislo);
            var odbornosti = req.SelectNodes(".//*[local-name()='kodOdbornosti']").Cast<XmlNode>().Select(n => n.InnerText).ToArray();
            if (p == null || !odbornosti.Contains(p.Odbornost) || k < p.RegistraceOd)
                return "<r registracePojistencePZSB2BOdpoved xmlns=\"NS\"><stavVyrizeniPozadavku>0</stavVyrizeniPozadavku></registracePojistencePZSB2BOdpoved>";
            return "<r registracePojistencePZSB2BOdpoved xmlns=\"NS\"><stavVyrizeniPozadavku>1</stavVyrizeniPozadavku><seznamOdbornosti><polozkaOdbornosti>"
                + "<odbornost>" + El("kod", p.Odbornost) + "</odbornost>" + El("ICZ", p.ICZ) + El("nazevSZZ", p.NazevSZZ) + El("ICP", p.ICP) + El("nazevICP", p.NazevICP)
                + El("datumRegistrace", D(p.RegistraceOd)) + El("datumZahajeni", D(p.RegistraceOd)) + El("datumUkonceni", D(p.RegistraceDo))
                + "</polozkaOdbornosti></seznamOdbornosti></registracePojistencePZSB2BOdpoved>";
        }

        private static string OvereniPece(XmlElement req)
        {
            string cislo = Val(req, "cisloPojistence");
            string idZpravy = Val(req, "idZpravy");
            var kody = req.SelectNodes(".//*[local-name()='kodyPece']/*").Cast<XmlNode>().Select(n => n.InnerText).ToArray();
            Pojistenec p = PlatneRC(cislo) ? Najdi(cislo) : null;
            if (p == null)
                return "<r overeniPoskytnutePeceOdpovedTyp xmlns=\"NS\">" + El("idZpravy", idZpravy) + "<stavVyrizeniPozadavku>0</stavVyrizeniPozadavku></overeniPoskytnutePeceOdpovedTyp>";
            StringBuilder sb = new StringBuilder();
            foreach (string[] pece in p.Pece.Select(x => x.Split('|')).Where(x => kody.Contains(x[0])))
            {
                sb.Append("<polozka>").Append(El("kod", pece[0])).Append(El("datumPoskytnuti", pece[1])).Append(El("ICP", pece[2])).Append("</polozka>");
            }
            return "<r overeniPoskytnutePeceOdpovedTyp xmlns=\"NS\">" + El("idZpravy", idZpravy) + "<stavVyrizeniPozadavku>1</stavVyrizeniPozadavku><teloOdpovedi>"
                + El("cisloPojistence", cislo) + "<poskytnutaPece>" + sb + "</poskytnutaPece></teloOdpovedi></overeniPoskytnutePeceOdpovedTyp>";
        }
    }
}
