using System.Xml;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System;

namespace valvivex.eRecept
{
	/// <summary>
	/// XmlNamespace
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class XmlNamespace
	{
		/// <summary>
		/// defaultNS
		/// </summary>
		public string XmlNs { get; set; } = String.Empty;

		/// <summary>
		/// defaultNSUrl
		/// </summary>
		public string XmlUrl { get; set; } = String.Empty;

		/// <summary>
		/// ApplyToPath
		/// </summary>
		public string ApplyToPath { get; set; } = String.Empty;

	}

	/// <summary>
	/// AddToNS
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class AddToXmlNamespace
	{
		private readonly Dictionary<int, XmlNamespace> namespacesList = new Dictionary<int, XmlNamespace>();

		/// <summary>
		/// Přidá další namespace
		/// </summary>
		/// <param name="xmlns"></param>
		/// <param name="xmlurl"></param>
		/// <returns>Identifikator vztahky namespace</returns>
		public int Add(string xmlns, string xmlurl, string applyToPath = "")
		{
			// Ids start at 1 and follow the count, so each id equals the entry's position in order
			// of adding.
			int id = namespacesList.Count + 1;
			XmlNamespace xNs = new XmlNamespace() { XmlNs = xmlns, XmlUrl = xmlurl, ApplyToPath = applyToPath };
			namespacesList.Add(id, xNs);
			return id;
		}

		/// <summary>
		/// Odstraní všechny namespace
		/// </summary>
		public void RemoveAll()
		{
			namespacesList.Clear();
		}

		/// <summary>
		/// Substring match on the path string: the first registered namespace whose path contains
		/// the element's or parent's local name wins, so registration order matters.
		/// </summary>
		private bool findFromPath(XElement ele, out string ns)
		{
			bool find = false;
			ns = null;
			string name = ele.Name.LocalName;
			string parentname = ele.Parent?.Name.LocalName;

			foreach (var item in namespacesList)
			{
				if (item.Value.ApplyToPath.Contains(name) || item.Value.ApplyToPath.Contains(parentname))
				{
					find = true;
					ns = item.Value.XmlNs;
					break;
				}
			}
			return find;
		}

        public XElement PozadavekToXElement(XmlDocument zprava, string defaultNamespace)
		{
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(new NameTable());
			nsmgr.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");

			//vlozim mi do xdokumentu tem message
			XDocument message = XDocument.Parse(zprava.OuterXml);
			try
			{
				// Projdu seznam povolených konvencí

				foreach (var item in namespacesList)
				{
					// Each prefix is declared on the root, so serialised output uses the
					// registered prefixes.
					nsmgr.AddNamespace(item.Value.XmlNs, item.Value.XmlUrl);
					message.Root.Add(new XAttribute(XNamespace.Xmlns + item.Value.XmlNs, nsmgr.LookupNamespace(item.Value.XmlNs)));
				}

				// projdu všechny elementy v Xmlko aplikuji na ně konvenci
				foreach (XElement el in message.Root.Descendants())
				{
					findFromPath(el, out string ns);
					// Elements matched by no path fall back to defaultNamespace, which must be a
					// prefix already registered.
					XNamespace xName = nsmgr.LookupNamespace(ns ?? defaultNamespace);
					el.Name = xName + el.Name.LocalName;
				}
			}
			catch (Exception e)
			{
				// Errors are only logged; the partly renamed document is still returned.
				TraceHelper.WriteLine(this, "*", "ns errror", e);
			}
			XNamespace xn = (XNamespace)nsmgr.LookupNamespace(defaultNamespace);
			// tohle je malý triky vymačkáme z xml jenom to co nás zjima
			var firstNode = message.Root.FirstNode;
			XElement element = null;

			if (firstNode != null && firstNode.NodeType == XmlNodeType.Element)
			{
				string elementname = ((XElement)firstNode).Name.LocalName;
				// Returns the root's first child element only when it is found under a "root"
				// element in the default namespace; otherwise the whole document root is returned.
				element = message.Descendants("root").Elements(xn + elementname).SingleOrDefault();
			}
			return element ?? message.Root;
		}
	}
}
