/*
 * SignedXml variant for XAdES signatures. It also resolves reference Ids inside registered XAdES
 * elements, and it can stamp an Id attribute on the SignatureValue element of the produced
 * signature XML.
 */
using System.Collections.Generic;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// SignedXml pro podpis XAdES: reference na SignedProperties se hledá i v přidaném objektu XAdES,
    /// SignatureValue nese Id SignatureValueId
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class XmlSigned : SignedXml
    {
        private readonly List<XmlElement> xadesObjects = new List<XmlElement>();

        public string SignatureValueId { get; set; }

        public XmlSigned(XmlDocument document) : base(document) { }

        public XmlSigned(XmlElement element) : base(element) { }

        public void AddXadesObject(XmlElement xadesObject)
        {
            xadesObjects.Add(xadesObject);
        }

        /// <summary>
        /// The base lookup in the document wins. Only when it returns null are the registered XAdES
        /// elements searched, in the order they were added, for the first descendant with a
        /// matching Id attribute; no match gives null.
        /// </summary>
        public override XmlElement GetIdElement(XmlDocument document, string idValue)
        {
            XmlElement element = base.GetIdElement(document, idValue);
            if (element != null) return element;
            foreach (XmlElement xades in xadesObjects)
            {
                if (xades.SelectSingleNode(".//*[@Id='" + idValue + "']") is XmlElement found) return found;
            }
            return null;
        }

        /// <summary>
        /// This hides the base method rather than overriding it, so the Id is added only when the
        /// call goes through an XmlSigned-typed reference; an empty SignatureValueId leaves the
        /// output unchanged.
        /// </summary>
        public new XmlElement GetXml()
        {
            XmlElement xml = base.GetXml();
            if (!string.IsNullOrEmpty(SignatureValueId))
            {
                XmlNamespaceManager ns = new XmlNamespaceManager(xml.OwnerDocument.NameTable);
                ns.AddNamespace("ds", XmlDsigNamespaceUrl);
                (xml.SelectSingleNode("ds:SignatureValue", ns) as XmlElement)?.SetAttribute("Id", SignatureValueId);
            }
            return xml;
        }
    }
}
