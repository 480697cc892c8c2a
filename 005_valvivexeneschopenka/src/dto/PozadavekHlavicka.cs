/*
 * Holds the ČSSZ request header values in three nested objects and renders them as one namespaced
 * XML element. The constructor sets the service name and the request Id defaults to a fresh GUID.
 * Callers fill in the rest through the get-only nested instances before calling ToXElement.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace valvivex.eNeschopenka.dto
{
    /// <summary>
    /// Hlavička požadavku ČSSZ (urn1:PozadavekHlavicka): údaje o požadavku a klientovi
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PozadavekHlavicka
    {
        public class PozadavekInfo
        {
            /// <summary>
            /// Each new header gets its own GUID string unless a caller overwrites it.
            /// </summary>
            public string PozadavekId { get; set; } = Guid.NewGuid().ToString();
            public string Sluzba { get; set; }
            public string DuvodUcel { get; set; }
            public string Popis { get; set; }
        }

        public class OrganizaceInfo
        {
            public string NazevOrganizace { get; set; }
            public string ICO { get; set; }
            public string VariabilniSymbol { get; set; }
            public string CisloCertifikatu { get; set; }
        }

        public class KlientInfo
        {
            public string KlientId { get; set; }
            public string JmenoUzivatele { get; set; }
            public string IdentifikatorDatoveSchranky { get; set; }
            /// <summary>
            /// Created together with the client object and never replaced; callers set its
            /// properties in place.
            /// </summary>
            public OrganizaceInfo OrganizaceInfoElem { get; } = new OrganizaceInfo();
        }

        public PozadavekInfo PozadavekInfoElem { get; } = new PozadavekInfo();
        public KlientInfo KlientInfoElem { get; } = new KlientInfo();

        public PozadavekHlavicka(string sluzba)
        {
            PozadavekInfoElem.Sluzba = sluzba;
        }

        /// <summary>
        /// urn1:PozadavekHlavicka; prázdné hodnoty se vynechají
        /// </summary>
        public XElement ToXElement()
        {
            // Only the major part of XsdVersion goes into the namespaces: "3.1" splits to "3",
            // which gives ...IkreDpnMessages:v3.
            string verze = Globals.XsdVersion.Split('.')[0];
            XNamespace urn1 = "urn:cz:isvs:cssz:schemas:IkreDpnMessages:v" + verze;
            XNamespace urn2 = "urn:cz:isvs:cssz:schemas:IkrMessageTypes:v" + verze;
            // Returns null for a null or empty value; XElement skips null content, so that element
            // is left out entirely.
            Func<string, string, XElement> e = (name, value) => string.IsNullOrEmpty(value) ? null : new XElement(urn2 + name, value);
            // The container elements PozadavekInfo, KlientInfo and OrganizaceInfo are always
            // written, even when all their children are empty; OrganizaceInfo uses the urn2
            // namespace, while the other two containers use urn1.
            return new XElement(urn1 + "PozadavekHlavicka",
                new XElement(urn1 + "PozadavekInfo",
                    e("PozadavekId", PozadavekInfoElem.PozadavekId),
                    e("Sluzba", PozadavekInfoElem.Sluzba),
                    e("DuvodUcel", PozadavekInfoElem.DuvodUcel),
                    e("Popis", PozadavekInfoElem.Popis)),
                new XElement(urn1 + "KlientInfo",
                    e("KlientId", KlientInfoElem.KlientId),
                    e("JmenoUzivatele", KlientInfoElem.JmenoUzivatele),
                    new XElement(urn2 + "OrganizaceInfo",
                        e("NazevOrganizace", KlientInfoElem.OrganizaceInfoElem.NazevOrganizace),
                        e("ICO", KlientInfoElem.OrganizaceInfoElem.ICO),
                        e("VariabilniSymbol", KlientInfoElem.OrganizaceInfoElem.VariabilniSymbol),
                        e("CisloCertifikatu", KlientInfoElem.OrganizaceInfoElem.CisloCertifikatu)),
                    e("IdentifikatorDatoveSchranky", KlientInfoElem.IdentifikatorDatoveSchranky)));
        }
    }
}
