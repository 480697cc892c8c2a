// Stand-in for Sgml.SgmlReader (the SGML/HTML reader that 012's progress-note converters read with), not
// served here: the HTML of InputStream is parsed by HtmlAgilityPack (unclosed and stray tags mended as a
// browser does), turned into XML with lower-case names and decoded text, and read through an XmlNodeReader.
// Attribute names are matched without regard to case, as in HTML.
using System.IO;
using System.Xml;
using HtmlAgilityPack;

namespace Sgml
{
    public class SgmlReader : XmlReader
    {
        private XmlReader inner;

        public TextReader InputStream { get; set; }

        public WhitespaceHandling WhitespaceHandling { get; set; }

        /// <summary>
        /// This is only stored. No DTD is read in this stub, whereas SgmlReader uses a DTD to
        /// decide how the markup is mended.
        /// </summary>
        public bool DisableLazyLoadDtd { get; set; }

        private XmlReader Inner
        {
            get
            {
                if (inner == null)
                {
                    HtmlDocument html = new HtmlDocument();
                    html.OptionOutputAsXml = true;
                    html.Load(InputStream ?? new StringReader(""));
                    XmlDocument xml = new XmlDocument();
                    xml.PreserveWhitespace = WhitespaceHandling != WhitespaceHandling.None;
                    XmlNode root = xml.AppendChild(xml.CreateElement("html"));
                    foreach (HtmlNode node in html.DocumentNode.ChildNodes) Copy(node, root);
                    // a single top element (e.g. <doc>) is read as the document itself
                    XmlNode top = root.ChildNodes.Count == 1 && root.FirstChild.NodeType == XmlNodeType.Element ? root.FirstChild : root;
                    inner = new XmlNodeReader(top);
                }
                return inner;
            }
        }

        private static void Copy(HtmlNode node, XmlNode parent)
        {
            XmlDocument doc = parent.OwnerDocument ?? (XmlDocument)parent;
            switch (node.NodeType)
            {
                case HtmlNodeType.Element:
                    XmlElement element = doc.CreateElement(XmlConvert.EncodeLocalName(node.Name.ToLowerInvariant()));
                    foreach (HtmlAttribute attribute in node.Attributes)
                    {
                        string name = XmlConvert.EncodeLocalName(attribute.Name.ToLowerInvariant());
                        if (!element.HasAttribute(name)) element.SetAttribute(name, HtmlEntity.DeEntitize(attribute.Value ?? ""));
                    }
                    foreach (HtmlNode child in node.ChildNodes) Copy(child, element);
                    parent.AppendChild(element);
                    break;
                case HtmlNodeType.Text:
                    parent.AppendChild(doc.CreateTextNode(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text)));
                    break;
            }
        }

        public override int AttributeCount => Inner.AttributeCount;
        public override string BaseURI => Inner.BaseURI;
        public override int Depth => Inner.Depth;
        public override bool EOF => Inner.EOF;
        public override bool IsEmptyElement => Inner.IsEmptyElement;
        public override string LocalName => Inner.LocalName;
        public override string Name => Inner.Name;
        public override string NamespaceURI => Inner.NamespaceURI;
        public override XmlNameTable NameTable => Inner.NameTable;
        public override XmlNodeType NodeType => Inner.NodeType;
        public override string Prefix => Inner.Prefix;
        public override ReadState ReadState => Inner.ReadState;
        public override string Value => Inner.Value;
        public override string GetAttribute(int i) => Inner.GetAttribute(i);
        public override string GetAttribute(string name) => Inner.GetAttribute(name.ToLowerInvariant());
        public override string GetAttribute(string name, string namespaceURI) => Inner.GetAttribute(name.ToLowerInvariant(), namespaceURI);
        public override string LookupNamespace(string prefix) => Inner.LookupNamespace(prefix);
        public override bool MoveToAttribute(string name) => Inner.MoveToAttribute(name.ToLowerInvariant());
        public override bool MoveToAttribute(string name, string ns) => Inner.MoveToAttribute(name.ToLowerInvariant(), ns);
        public override bool MoveToElement() => Inner.MoveToElement();
        public override bool MoveToFirstAttribute() => Inner.MoveToFirstAttribute();
        public override bool MoveToNextAttribute() => Inner.MoveToNextAttribute();
        public override bool Read() => Inner.Read();
        public override bool ReadAttributeValue() => Inner.ReadAttributeValue();
        public override void ResolveEntity() => Inner.ResolveEntity();
    }
}
