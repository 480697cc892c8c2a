/*
 * Conversions between LINQ to XML and XmlDocument: RemoveAllNamespaces rewrites an element tree in
 * place so it has only local names and no namespace declarations, and ToXmlDocument loads an
 * XDocument into an XmlDocument headed by a UTF-8 declaration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace valvivex.eRecept
{
	[ComVisible(false)]
	public static class XmlTool
	{
		/// <summary>
		/// This method is to remove all the namespaces from a XElement instance.
		/// </summary>
		/// <param name="xEl"></param>
		internal static void RemoveAllNamespaces(XElement xEl)
		{
			foreach (XElement el in xEl.DescendantsAndSelf())
			{
				el.Name = el.Name.LocalName;
				if (el.HasAttributes)
				{
					var atList = el.Attributes().Where(n => n.IsNamespaceDeclaration).ToList();
					foreach (XAttribute at in atList) { at.Remove(); }
				}
			}
		}

		public static XmlDocument ToXmlDocument(this XDocument xDocument)
		{
			var xmlDocument = new XmlDocument() { XmlResolver = null };
			var xnd = xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
			using (var xmlReader = xDocument.CreateReader())
			{
				xmlDocument.Load(xmlReader);
				var rootNode = xmlDocument.DocumentElement;
				// The declaration is inserted only after Load, because Load replaces the
				// document's whole content, and it has to sit before the root element.
				xmlDocument.InsertBefore(xnd, rootNode);
			}
			return xmlDocument;
		}
    }
}
