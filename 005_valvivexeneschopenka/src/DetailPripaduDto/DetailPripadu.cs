/*
 * Gathers one case node and any number of filing nodes from separate XML documents, then writes
 * them out as one DetailPripadu fragment. LoadPripad sets the case node. The four LoadRdpn1,
 * LoadRdpn3, LoadHOL and LoadPTDPN methods all go through Load, which appends each node it finds
 * to a private list. ToXml combines the status from a RestorePripadu with the header, the case and
 * the list in the order the nodes were loaded. Nothing removes entries, so loading the same filing
 * twice writes it twice.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace valvivex.eNeschopenka.DetailPripaduDto
{
    /// <summary>
    /// Sestavený případ DPN pro AIS: detail případu z ČSSZ a jeho podání (RDPN1, RDPN3, HOL, PTDPN)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DetailPripadu
    {
        public class Hlavicka
        {
            /// <summary>
            /// Nothing in this class changes the value, so it stays Pripad unless a caller sets it.
            /// </summary>
            public TypDetailu TypDetailu { get; set; } = TypDetailu.Pripad;
        }

        public class Epn
        {
            public string cisloRozhodnuti { get; set; } = "";
            public XmlNode Pripad { get; set; }
        }

        public Hlavicka OdpovedHlavicka { get; } = new Hlavicka();
        public Epn DetailPripaduEpn { get; } = new Epn();
        /// <summary>
        /// Filled only by Load, in call order; ToXml writes the nodes in this same order.
        /// </summary>
        private List<XmlNode> Podani { get; } = new List<XmlNode>();

        /// <summary>
        /// Detail případu z odpovědi IkreDpnVratDetailPripadu
        /// </summary>
        public void LoadPripad(XmlDocument xmlDetail)
        {
            // The path is relative to the document node, so the root must be Result. If the path
            // does not match, Pripad becomes null and ToXml leaves the case out.
            DetailPripaduEpn.Pripad = xmlDetail.SelectSingleNode("Result/Output/RawData/IkreDpnVratDetailPripaduOdpoved/OdpovedData/DetailPripaduDpn");
        }

        public void LoadRdpn1(XmlDocument xml, string path) { Load(xml, path); }

        public void LoadRdpn3(XmlDocument xml, string path) { Load(xml, path); }

        public void LoadHOL(XmlDocument xml, string path) { Load(xml, path); }

        public void LoadPTDPN(XmlDocument xml, string path) { Load(xml, path); }

        /// <summary>
        /// Podání najde podle cesty; dokument z jednoho uzlu (XmlNodeToDocument) se bere celý
        /// </summary>
        private void Load(XmlDocument xml, string path)
        {
            // If the XPath finds nothing, the code falls back to a root whose qualified name
            // equals the path text. For example, a root <RDPN1> in a default namespace is missed
            // by the XPath "RDPN1" but is caught here. A null xml yields null on both sides.
            XmlNode node = xml?.SelectSingleNode(path) ?? (xml?.DocumentElement?.Name == path ? xml.DocumentElement : null);
            // A missing filing is skipped without error, so the output may hold fewer filings than
            // Load calls.
            if (node != null) Podani.Add(node);
        }

        /// <summary>
        /// DetailPripadu: výsledek, typ detailu, číslo rozhodnutí, případ a podání
        /// </summary>
        public string ToXml(RestorePripadu pripad)
        {
            using (StringWriter sw = new StringWriter())
            {
                // The XML declaration is omitted so the string is a bare fragment that can be
                // embedded in another document.
                using (XmlWriter w = XmlWriter.Create(sw, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    w.WriteStartElement("DetailPripadu");
                    // pripad must not be null: its Result is read directly.
                    w.WriteElementString("Vysledek", pripad.Result.ToString());
                    w.WriteElementString("Zprava", pripad.ResultMessage ?? "");
                    w.WriteElementString("TypDetailu", OdpovedHlavicka.TypDetailu.ToString());
                    w.WriteElementString("CisloRozhodnuti", DetailPripaduEpn.cisloRozhodnuti ?? "");
                    // The case node keeps its own element name and is nested directly under
                    // DetailPripadu.
                    if (DetailPripaduEpn.Pripad != null) DetailPripaduEpn.Pripad.WriteTo(w);
                    // The Podani wrapper is always written, and is empty when no filing was
                    // loaded.
                    w.WriteStartElement("Podani");
                    foreach (XmlNode node in Podani) node.WriteTo(w);
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                // This runs after the inner using has disposed the XmlWriter, which flushes the
                // closing tags into sw first.
                return sw.ToString();
            }
        }

        public override string ToString()
        {
            // Pipe-separated summary. A fresh object gives "DetailPripadu||Pripad|0", because
            // cisloRozhodnuti defaults to "".
            return string.Format("DetailPripadu|{0}|{1}|{2}", DetailPripaduEpn.cisloRozhodnuti, OdpovedHlavicka.TypDetailu, Podani.Count);
        }
    }
}
