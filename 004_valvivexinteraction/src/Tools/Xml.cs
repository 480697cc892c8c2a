using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;

namespace valvivex.interaction.Tools
{
    /// <summary>
    /// XmlDocument plněný ze stringu nebo IStreamu; prázdný vstup dá prázdný dokument.
    /// </summary>
    [ComVisible(false)]
    public class Xml : XmlDocument, IDisposable
    {
        public Xml(string xml)
        {
            XmlResolver = null;
            if (!string.IsNullOrWhiteSpace(xml))
                LoadXml(xml);
        }

        public Xml(IStream xml) : this(StreamConventor.toString(xml))
        {
        }

        public Xml(Xml xml) : this(xml?.OuterXml)
        {
        }

        /// <summary>
        /// Dokument bez kořenového elementu
        /// </summary>
        public bool IsEmpty => DocumentElement == null;

        /// <summary>
        /// Text uzlu na cestě od kořenového elementu (např. "Timeout"), jinak od dokumentu
        /// (např. "data/token" v &lt;data&gt;&lt;token&gt;); null, když uzel není.
        /// </summary>
        public string SelectSingleValue(string xpath)
        {
            return (DocumentElement?.SelectSingleNode(xpath) ?? SelectSingleNode(xpath))?.InnerText;
        }

        public void ToIStream(IStream xmlOutput)
        {
            StreamConventor.StringToIStream(xmlOutput, ToString());
        }

        public override string ToString() => OuterXml;

        public void Dispose()
        {
            RemoveAll();
        }
    }
}
