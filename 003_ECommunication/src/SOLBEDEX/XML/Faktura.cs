/*
 * Maps an invoice element for XmlSerializer: a type string, a provider, a payer and two wrapped
 * lists. The XmlIgnore flat properties give callers one-level access to the nested provider, payer
 * and payer-address fields. Their getters and setters both go through private accessors that first
 * create any missing nested object. So any access, even a read, leaves that element non-null and
 * it will then be serialized. The list properties have no setter and are created on first get, so
 * they never return null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ECommunication.SOLBEDEX.XML
{
    /// <summary>
    /// Faktura podani na portal SOLBEDEX: poskytovatel, platce, organizacni jednotky a polozky.
    /// Vlastnosti Poskytovatel* a Platce* ctou a pisou vnorene elementy (chybejici vytvori).
    /// </summary>
    [XmlRoot("faktura", Namespace = "", IsNullable = false)]
    public class Faktura
    {
        /// <summary>
        /// Backing field stays null until the OrgJednotky getter first runs.
        /// </summary>
        private List<OrgJednotka> _orgJednotky;
        private List<Polozka> _polozky;

        [XmlElement("typ")]
        public string TypFaktury { get; set; }

        [XmlElement("poskytovatel")]
        public Poskytovatel Poskytovatel { get; set; }

        [XmlElement("platce")]
        public Platce Platce { get; set; }

        /// <summary>
        /// Get-only list; XmlSerializer fills it during deserialization by adding to the instance
        /// the getter returns.
        /// </summary>
        [XmlArray("orgjednotky")]
        [XmlArrayItem("orgjednotka")]
        public List<OrgJednotka> OrgJednotky
        {
            get { return _orgJednotky ?? (_orgJednotky = new List<OrgJednotka>()); }
        }

        [XmlArray("polozky")]
        [XmlArrayItem("polozka")]
        public List<Polozka> Polozky
        {
            get { return _polozky ?? (_polozky = new List<Polozka>()); }
        }

        /// <summary>
        /// Assigns a new Poskytovatel when none is set, so each Poskytovatel* accessor works on a
        /// non-null object.
        /// </summary>
        private Poskytovatel P
        {
            get { return Poskytovatel ?? (Poskytovatel = new Poskytovatel()); }
        }

        private Platce Pl
        {
            get { return Platce ?? (Platce = new Platce()); }
        }

        /// <summary>
        /// Goes through Pl, so touching any PlatceAdresa* property creates both the Platce and its
        /// Adresa if they are missing.
        /// </summary>
        private Adresa PlA
        {
            get { return Pl.Adresa ?? (Pl.Adresa = new Adresa()); }
        }

        /// <summary>
        /// Reading PoskytovatelICZ on a fresh Faktura already assigns an empty Poskytovatel, which
        /// then appears in the serialized output.
        /// </summary>
        [XmlIgnore] public string PoskytovatelICZ { get { return P.ICZ; } set { P.ICZ = value; } }
        [XmlIgnore] public string PoskytovatelICO { get { return P.ICO; } set { P.ICO = value; } }
        [XmlIgnore] public string PoskytovatelJmeno { get { return P.Jmeno; } set { P.Jmeno = value; } }
        [XmlIgnore] public string PoskytovatelZarizeni { get { return P.Zarizeni; } set { P.Zarizeni = value; } }
        [XmlIgnore] public string PoskytovatelUcet { get { return P.Ucet; } set { P.Ucet = value; } }
        [XmlIgnore] public string PoskytovatelSpsym { get { return P.Spsym; } set { P.Spsym = value; } }
        [XmlIgnore] public string PoskytovatelEmail { get { return P.Email; } set { P.Email = value; } }
        [XmlIgnore] public string PlatceKod { get { return Pl.Kod; } set { Pl.Kod = value; } }
        [XmlIgnore] public string PlatceJmeno { get { return Pl.Jmeno; } set { Pl.Jmeno = value; } }
        [XmlIgnore] public string PlatceAdresaUlice { get { return PlA.Ulice; } set { PlA.Ulice = value; } }
        [XmlIgnore] public string PlatceAdresaMesto { get { return PlA.Mesto; } set { PlA.Mesto = value; } }
        [XmlIgnore] public string PlatceAdresaPsc { get { return PlA.Psc; } set { PlA.Psc = value; } }
    }
}
