/*
 * Holds SÚKL component data: E_KomponentaSukl carries one SIL item and the NUTNORELEASE flag.
 * Every typed item class shares the four common SIL fields of Undefined_Sil, which
 * LoadDataFromXmlNode fills from an XML node.
 */
using System.Xml;

namespace valvivex.eRecept
{
    /// <summary>
    /// Komponenta SÚKL: data SIL a příznak NUTNORELEASE (Extensions.LoadE_KomponentaDataFromXmlNode).
    /// </summary>
    public class E_KomponentaSukl
    {
        public silData SILDATA { get; set; }
        public string NUTNORELEASE { get; set; }
    }

    public class silData
    {
        public Undefined_Sil Any { get; set; }
    }

    /// <summary>
    /// Položka SIL se společnými údaji; typ podle SILTYPE.
    /// </summary>
    public class Undefined_Sil
    {
        public string SILTYPE { get; set; }
        public string SILAKTUALNIDATUM { get; set; }
        public string SILPLATNOD { get; set; }
        public string SILPLATNODO { get; set; }

        /// <summary>
        /// Naplní společné údaje z potomků uzlu do par_o_item (jinak do této položky) a vrátí ji.
        /// </summary>
        public Undefined_Sil LoadDataFromXmlNode(XmlNode par_node, Undefined_Sil par_o_item = null)
        {
            // When par_o_item is given, the values go into that object and it is returned, and
            // this object stays unchanged.
            var l_result = par_o_item ?? this;
            // Searches all descendants of par_node, not only direct children, and takes the first
            // match. A node that is not an element fails the cast.
            string Hodnota(string nazev) => ((XmlElement)par_node).GetElementsByTagName(nazev) is XmlNodeList l && l.Count > 0 ? l[0].InnerText : null;
            // A missing element keeps the earlier value rather than clearing it; e.g. a node
            // holding only SILTYPE=P leaves the three dates as they were.
            l_result.SILTYPE = Hodnota(nameof(SILTYPE)) ?? l_result.SILTYPE;
            l_result.SILAKTUALNIDATUM = Hodnota(nameof(SILAKTUALNIDATUM)) ?? l_result.SILAKTUALNIDATUM;
            l_result.SILPLATNOD = Hodnota(nameof(SILPLATNOD)) ?? l_result.SILPLATNOD;
            l_result.SILPLATNODO = Hodnota(nameof(SILPLATNODO)) ?? l_result.SILPLATNODO;
            return l_result;
        }
    }

    /// <summary>
    /// These subtypes add no members of their own.
    /// </summary>
    public class E_NutnoRelease : Undefined_Sil { }
    public class P_Latka : Undefined_Sil { }
    public class L_Latka : Undefined_Sil { }
    public class X_Lekarna : Undefined_Sil { }
    public class U_UKZUZ : Undefined_Sil { }
    public class H_Hzp : Undefined_Sil { }
    public class ATCSkupina : Undefined_Sil { }
    public class ZADospely : Undefined_Sil { }
    public class D_Diagnoza : Undefined_Sil { }
    public class C_Cena : Undefined_Sil { }
    public class T_BalKategorie : Undefined_Sil { }
    public class B_Bonus : Undefined_Sil { }
}
