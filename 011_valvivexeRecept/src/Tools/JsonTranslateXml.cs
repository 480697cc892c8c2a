/*
 * Converts a JSON reply into an XmlDocument shaped as a SOAP envelope, so JSON answers can be read
 * like XML ones.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.eRecept.Tools
{
	class JsonTranslateXml
	{
		public static XmlDocument ToXml(string jsonAsString, string elementName)
		{
			XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
			// Wrapping the JSON under one property gives Json.NET a single root; e.g. element
			// "a/b" becomes root <a_bOdpoved>.
			XDocument xLoad = JsonConvert.DeserializeXNode("{ \""+ elementName.Replace("/", "_") + "Odpoved\": " + jsonAsString + " }");

			XDocument xOpravy = new XDocument(
				new XElement(Soap+ "Envelope",
					new XAttribute(XNamespace.Xmlns + "soap", "http://schemas.xmlsoap.org/soap/envelope/")));
			xOpravy.Root.Add(new XElement(Soap + "Body",
				xLoad.Root));
			return XmlTool.ToXmlDocument(xOpravy);
		}
	}
}
