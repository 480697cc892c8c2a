/*
 * Flattens a drug-record response into ZaznamyPacienta/Zaznam/Polozka. The constructor parses the
 * whole stream at once, and Save maps each record to its leaf values and reports whether any
 * record was found.
 */
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.eRecept
{
    /// <summary>
    /// Převede lékový záznam (Result z NactiLekovyZaznam) na vstup šablony ZaznamyPacientaDoHtml:
    /// ZaznamyPacienta/Zaznam/Polozka[@nazev]. Záznamem je každý prvek odpovědi (mimo Zprava),
    /// položkami všechny jeho hodnoty.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class LekovyZaznamTransform
    {
        private readonly XDocument vstup;

        public LekovyZaznamTransform(Stream xmlLekovyZaznam)
        {
            vstup = XDocument.Load(xmlLekovyZaznam);
        }

        public bool Save(Stream vystup)
        {
            // Takes the first child of the first Response element with no namespace, else the
            // root; e.g. Response/Odpoved/Lek/Nazev=X gives one Zaznam holding Polozka
            // nazev="Nazev" with X.
            var odpoved = vstup.Descendants("Response").FirstOrDefault()?.Elements().FirstOrDefault() ?? vstup.Root;
            var zaznamy = odpoved.Elements()
                .Where(e => e.Name.LocalName != "Zprava")
                .Select(e => new XElement("Zaznam", e.Descendants().Where(p => !p.HasElements).Select(p => new XElement("Polozka", new XAttribute("nazev", p.Name.LocalName), p.Value))))
                .ToList();
            // Writes UTF-8 without a BOM, and CloseOutput=false leaves the caller's stream open.
            using (var w = XmlWriter.Create(vystup, new XmlWriterSettings { Encoding = new System.Text.UTF8Encoding(false), CloseOutput = false }))
                new XElement("ZaznamyPacienta", zaznamy).WriteTo(w);
            return zaznamy.Count > 0;
        }
    }
}
