using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;

namespace valvivex.eNeschopenka
{
    /// <summary>
    /// Helpers for converting between XmlDocument and XDocument, stripping namespaces and finding
    /// or removing nodes.
    /// </summary>
    [ComVisible(false)]
    public static class XmlTool
    {
        /// <summary>
        /// Renames each element to its local name and drops xmlns declarations, e.g. &lt;a:x
        /// xmlns:a="u"&gt; becomes &lt;x&gt;. Prefixed non-declaration attributes keep their
        /// namespace.
        /// </summary>
        internal static void RemoveAllNamespaces(this XElement xEl)
        {
                foreach (var xSub in xEl.DescendantsAndSelf())
                {
                    xSub.Name = xSub.Name.LocalName;
                    if (xSub.HasAttributes)
                    {
                        // ToList copies the matches first so removing attributes does not disturb
                        // the enumeration.
                        foreach (var att in xSub.Attributes().Where(n => n.IsNamespaceDeclaration).ToList())
                        {
                            att.Remove();
                        }
                    }
                }

        }



        /// <summary>
        /// Malformed input throws from LoadXml; the result is a new document with a UTF-8
        /// declaration.
        /// </summary>
        public static XmlDocument RemoveNamespace(string xmlString)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(xmlString);
            var xdoc = xDoc.ToXDocument();
            RemoveAllNamespaces(xdoc.Root);
            return xdoc.ToXmlDocument();
        }
        

        /// <summary>
        /// Extension method to XDocument
        /// </summary>
        /// <param name="xDocument"></param>
        /// <returns></returns>
        public static XmlDocument ToXmlDocument(this XDocument xDocument)
        {
            // A null resolver keeps Load from fetching external resources.
            XmlDocument xmlDocument = new XmlDocument {XmlResolver = null};
            XmlDeclaration dec = xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
            using (var reader = xDocument.CreateReader())
            {
                xmlDocument.Load(reader);
                XmlElement root = xmlDocument.DocumentElement;
                // The declaration is inserted after loading because the reader does not supply
                // one; "UTF-8" only labels the document.
                xmlDocument.InsertBefore(dec, root);
            }
            return xmlDocument;
        }

        /// <summary>
        /// Extension method to XmlDocument
        /// </summary>
        /// <param name="xmlDocument"></param>
        /// <returns></returns>
        public static XDocument ToXDocument(this XmlDocument xmlDocument)
        {
            using (var nodeReader = new XmlNodeReader(xmlDocument))
            {
                // MoveToContent skips to the root element, so the declaration and anything before
                // the root are not carried over.
                nodeReader.MoveToContent();
                return XDocument.Load(nodeReader);
            }
        }

        /// <summary>
        /// Returns the first match's InnerText, or "" when nothing matches or the XPath is invalid,
        /// since exceptions are swallowed.
        /// </summary>
        public static string SelectSingleNode(XmlNode xml, string nodeName)
        {
            string formattedValue = "";
            try
            {
                var node = xml.SelectSingleNode(nodeName);
                if (node != null)
                {
                    formattedValue = node.InnerText;
                }
            }
            catch
            {
            }

            return formattedValue;
        }

        /// <summary>
        /// Returns null both when nothing matches and when the XPath is invalid.
        /// </summary>
        public static XmlNode SelectSingleNode(XmlDocument xml, string nodeName)
        {
            XmlNode node = null;
            try
            {
                node = xml.SelectSingleNode(nodeName);
            }
            catch
            {
            }

            return node;
        }

        /// <summary>
        /// Вычленяет из подмножества узлов документа (XmlNode) узел-элемент и проверяет значение его выбранного аттрибута
        /// </summary>
        /// <param name="data"> Подмножество узлов документа </param>
        /// <param name="attrName"> Имя аттрибута </param>
        /// <param name="attrValue"> Значение для проверки </param>
        /// <returns> null - если элемент не найден</returns>
        public static XmlElement FindNodeWithAttributeValueIn(XmlNodeList data, string attrName, string attrValue)
        {
            // Depth-first, pre-order search returning the first element whose attribute equals
            // attrValue. GetAttribute returns "" for a missing attribute, so attrValue "" matches
            // elements without it. attrValue must not be null.
            if (data != null && data.Count > 0)
            {
                foreach (XmlNode node in data)
                {
                    XmlElement el = node as XmlElement;
                    if (el != null && attrValue.Equals(el.GetAttribute(attrName)))
                    {
                        return el;
                    }
                    el = FindNodeWithAttributeValueIn(node.ChildNodes, attrName, attrValue);
                    if (el != null)
                    {
                        return el;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Remove specified node from xml document
        /// </summary>
        /// <param name="xmlRemoved"> xml, для которого присутствует удаляемый узел</param>
        /// <param name="path"> Path: //Result/Cssz/Exception  </param>
        public static void RemoveElementFromXml(XmlDocument xmlRemoved, string path)
        {
            // Removes only the first match; no match leaves the document unchanged.
            var errorsNode = xmlRemoved.SelectSingleNode(path);
            try
            {
                if (errorsNode != null) errorsNode.ParentNode.RemoveChild(errorsNode);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Remove specified node from xml document.
        /// </summary>
        /// <param name="sourceXml"> xml, для которого присутствует удаляемый узел</param>
        /// <param name="path"> Path: //Result/Cssz/Exception  </param>
        public static XmlDocument RemoveElement(XmlDocument sourceXml, string path)
        {
            // The passed document itself is reloaded from its own markup, modified and returned,
            // so the caller's instance changes too.
            sourceXml.LoadXml(sourceXml.OuterXml.ToString());

            RemoveElementFromXml(sourceXml, path);

            return sourceXml;
        }

        /// <summary>
        /// Convert XmlNode to XmlDocument
        /// </summary>
        /// <param name="ele">XmlNode to convert</param>
        /// <returns>XmlDocument</returns>
        public static XmlDocument XmlNodeToDocument(XmlNode ele)
        {
            XmlDocument xmlTree = new XmlDocument();
            // ele.OuterXml must be one well-formed element, otherwise LoadXml throws; the result
            // is independent of the source document.
            xmlTree.LoadXml(ele.OuterXml);

            return xmlTree;
        }
    }
}
