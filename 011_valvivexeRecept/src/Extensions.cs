/*
 * Static helpers for the module. They flatten XML text, build SUKL code-list items from XML nodes
 * by type code, wrap values for XmlSerializer, append XSLT fragments to an MSXML stylesheet
 * document, and add small string, type and file helpers. LoadE_KomponentaDataFromXmlNode uses
 * loadItemFromXmlNode to pick the concrete subclass from the SILTYPE element.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

using NETMSXML2;
using System.Xml.Xsl;

namespace valvivex.eRecept
{
    public static partial class Extensions
    {

        /// <summary>
        /// Reads the XML while dropping insignificant whitespace, then writes it back without
        /// indentation, so the result is a compact single-line form. For example, "&lt;a&gt;\n
        /// &lt;b/&gt;\n&lt;/a&gt;" becomes "&lt;a&gt;&lt;b /&gt;&lt;/a&gt;".
        /// </summary>
        public static string Prettify(string myXml)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // Whitespace-only text nodes are skipped by the reader, which is what removes the line
            // breaks between elements.
            settings.IgnoreWhitespace = true;
            using (var inputReader = XmlReader.Create(new StringReader(myXml), settings))
            {
                StringBuilder sb = new StringBuilder();
                XmlWriterSettings set = new XmlWriterSettings();
                // CheckCharacters=false lets characters that are invalid in XML pass through
                // instead of throwing while writing.
                set.CheckCharacters = false;
                set.ConformanceLevel = ConformanceLevel.Auto;
                set.Encoding = Encoding.UTF8;
                set.Indent = false;
                set.IndentChars = " ";
                set.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                set.NewLineChars = Environment.NewLine;
                set.NewLineHandling = NewLineHandling.Replace;
                set.NewLineOnAttributes = false;
                using (var outputWriter = XmlWriter.Create(sb, set))
                    outputWriter.WriteNode(inputReader, true);
                return sb.ToString();
            }
        }
        /// <summary>
        /// Only looks at the first non-whitespace character, so "&lt;not xml" counts as XML. A null
        /// string throws.
        /// </summary>
        public static bool IsXml(string s)
        {
            return s.TrimStart().StartsWith("<");
        }

        /// <summary>
        /// Fills par_o_item when it is given, otherwise a new E_KomponentaSukl.
        /// GetElementsByTagName searches all descendants, and only the first match of each name is
        /// used.
        /// </summary>
        public static E_KomponentaSukl LoadE_KomponentaDataFromXmlNode(XmlNode par_node, E_KomponentaSukl par_o_item = null)
        {
            var l_result = par_o_item ?? new E_KomponentaSukl();
            var l_nodes = ((XmlElement)par_node).GetElementsByTagName(nameof(l_result.SILDATA));
            if (l_nodes.Count > 0)
            {
                // loadItemFromXmlNode picks the concrete item class from the element's SILTYPE
                // value.
                l_result.SILDATA = new silData { Any = loadItemFromXmlNode(l_nodes[0]) };
            }
            l_nodes = ((XmlElement)par_node).GetElementsByTagName(nameof(l_result.NUTNORELEASE));
            if (l_nodes.Count > 0)
            {
                // When SILDATA was already filled, the existing item is passed to E_NutnoRelease
                // so it can work with it rather than replace it from scratch.
                if (l_result.SILDATA == null)
                    l_result.SILDATA = new silData { Any = new E_NutnoRelease().LoadDataFromXmlNode(l_nodes[0]) };
                else
                    l_result.SILDATA.Any = new E_NutnoRelease().LoadDataFromXmlNode(l_nodes[0], l_result.SILDATA.Any);
            }

            return l_result;
        }

        /// <summary>
        /// Reads the four common SIL fields, then dispatches on SILTYPE. For example, "L" creates
        /// L_Latka and loads it from the same node. The common fields read into l_result belong to
        /// the fallback object only.
        /// </summary>
        private static Undefined_Sil loadItemFromXmlNode(XmlNode par_node)
        {
            var l_result = new Undefined_Sil();
            var l_nodes = ((XmlElement)par_node).GetElementsByTagName(nameof(l_result.SILTYPE));
            if (l_nodes.Count > 0)
                l_result.SILTYPE = l_nodes[0].InnerText;
            l_nodes = ((XmlElement)par_node).GetElementsByTagName(nameof(l_result.SILAKTUALNIDATUM));
            if (l_nodes.Count > 0)
                l_result.SILAKTUALNIDATUM = l_nodes[0].InnerText;
            l_nodes = ((XmlElement)par_node).GetElementsByTagName(nameof(l_result.SILPLATNOD));
            if (l_nodes.Count > 0)
                l_result.SILPLATNOD = l_nodes[0].InnerText;
            l_nodes = ((XmlElement)par_node).GetElementsByTagName(nameof(l_result.SILPLATNODO));
            if (l_nodes.Count > 0)
                l_result.SILPLATNODO = l_nodes[0].InnerText;

            switch (l_result.SILTYPE)
            {
                case "P":
                    var lp_node = new P_Latka();
                    lp_node.LoadDataFromXmlNode(par_node);
                    return lp_node;
                case "L":
                    var ll_node = new L_Latka();
                    ll_node.LoadDataFromXmlNode(par_node);
                    return ll_node;
                case "X":
                    var lx_node = new X_Lekarna();
                    lx_node.LoadDataFromXmlNode(par_node);
                    return lx_node;
                case "U":
                    var lu_node = new U_UKZUZ();
                    lu_node.LoadDataFromXmlNode(par_node);
                    return lu_node;
                case "H":
                    var lh_node = new H_Hzp();
                    lh_node.LoadDataFromXmlNode(par_node);
                    return lh_node;
                case "@":
                    var la_node = new ATCSkupina();
                    la_node.LoadDataFromXmlNode(par_node);
                    return la_node;
                case "Z":
                    var lz_node = new ZADospely();
                    lz_node.LoadDataFromXmlNode(par_node);
                    return lz_node;
                case "D":
                    var ld_node = new D_Diagnoza();
                    ld_node.LoadDataFromXmlNode(par_node);
                    return ld_node;
                case "C":
                    var lc_node = new C_Cena();
                    lc_node.LoadDataFromXmlNode(par_node);
                    return lc_node;
                case "T":
                    var lt_node = new T_BalKategorie();
                    lt_node.LoadDataFromXmlNode(par_node);
                    return lt_node;
                case "B":
                    var lb_node = new B_Bonus();
                    lb_node.LoadDataFromXmlNode(par_node);
                    return lb_node;
                // An unknown or missing SILTYPE returns the Undefined_Sil with just the four
                // common fields.
                default:
                    return l_result;
            }
        }

        #region LekovyZaznamTransform

        /// <summary>
        /// Wrapper that gives XmlSerializer a fixed root type, so any T, including primitives and
        /// lists, serialises under an Object element.
        /// </summary>
        public class SerializableObject<T>
        {
            public T Object { get; set; }

            public static T Deserialize(XmlDocument document)
            {
                return Deserialize(new XmlNodeReader(document.DocumentElement));
            }

            /// <summary>
            /// Starts at the reader's current node and reads its outer XML. The text is UTF-8
            /// encoded into a memory stream and deserialised as the wrapper, and only the wrapped
            /// value is returned.
            /// </summary>
            public static T Deserialize(XmlNodeReader reader)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    var mBytes = Encoding.UTF8.GetBytes(reader.ReadOuterXml());
                    stream.Write(mBytes, 0, mBytes.Length);

                    // Rewinds the stream, because the deserialiser reads from the current
                    // position, which is at the end after the write.
                    stream.Position = 0;

                    XmlSerializer serializer = new XmlSerializer(typeof(SerializableObject<T>));
                    SerializableObject<T> newObject = (SerializableObject<T>)serializer.Deserialize(stream);
                    return newObject.Object;
                }
            }
        }

        /// <summary>
        /// Inverse of SerializableObject&lt;T&gt;.Deserialize: it serialises the value inside the
        /// wrapper and loads the output into a new XmlDocument.
        /// </summary>
        public static XmlDocument Serialize<T>(T element)
        {
            XmlDocument document = new XmlDocument();
            using (MemoryStream stream = new MemoryStream())
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SerializableObject<T>));
                serializer.Serialize(stream, new SerializableObject<T>() { Object = element });

                stream.Position = 0;
                document.Load(stream);
            }
            return document;
        }

        #endregion

        /// <summary>
        /// Appends the root element of the given XSLT document under the first element whose tag
        /// name is xsl:stylesheet, and returns the same document so calls can be chained.
        /// </summary>
        public static DOMDocument60 AddStyleSheet(this DOMDocument60 mtransform, XmlDocument xslt)
        {
            // MSXML matches the qualified tag name, so the stylesheet root must use the xsl
            // prefix. With no match, results[0] is null and the append throws.
            var results = mtransform.getElementsByTagName("xsl:stylesheet");
            var node = results[0];
            var child = new DOMDocument60();
            // The fragment is moved between the two DOM implementations as text: System.Xml
            // serialises it and MSXML parses it again.
            child.loadXML(xslt.OuterXml);
            node.appendChild(child.documentElement);
            return mtransform;
        }

        public static DOMDocument60 AddStyleSheet(this DOMDocument60 mtransform, string xsltTagText)
        {
            // The string is XSLT markup, so it is parsed with LoadXml, not loaded from a location.
            var xslt = new XmlDocument();
            xslt.LoadXml(xsltTagText);
            return mtransform.AddStyleSheet(xslt);
        }
        public static bool IsNotNullOrEmpty(this string par_string)
        {
            return !String.IsNullOrEmpty(par_string);
        }

        public static bool IsNullOrEmpty(this string par_string)
        {
            return String.IsNullOrEmpty(par_string);
        }

        /// <summary>
        /// Uses the XmlTypeAttribute namespace as the default namespace. A type without that
        /// attribute throws a NullReferenceException here.
        /// </summary>
        public static XmlSerializer CreateSerializer(this Type l_type)
        {
            return new XmlSerializer(l_type, l_type.GetCustomAttribute<XmlTypeAttribute>().Namespace);
        }

        /// <summary>
        /// par_file is a path or URI that XmlDocument.Load reads from; it is not XML text.
        /// </summary>
        public static XmlDocument ToXmlDocument(this string par_file)
		{
			var l_xmlDoc = new XmlDocument();
			l_xmlDoc.Load(par_file);
			return l_xmlDoc;
		}
	}
}
