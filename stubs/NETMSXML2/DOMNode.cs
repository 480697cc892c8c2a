// Stand-in for the MSXML 6 COM interop assembly NETMSXML2: a DOM node and node list over System.Xml.
using System.Xml;

namespace NETMSXML2
{
	internal class DOMNode : IXMLDOMElement
	{
		internal readonly XmlNode Node;

		private DOMNode(XmlNode node) => Node = node;

		internal static IXMLDOMNode Wrap(XmlNode node) => node == null ? null : new DOMNode(node);

		/// <summary>The System.Xml node of a DOM node, imported into the given document.</summary>
		internal static XmlNode Import(XmlDocument owner, IXMLDOMNode node)
		{
			XmlNode inner = node is DOMNode domNode ? domNode.Node : ((DOMDocument60Class)node).Node;
			if (inner is XmlDocument document) inner = document.DocumentElement;
			return inner.OwnerDocument == owner ? inner : owner.ImportNode(inner, true);
		}

		public string xml => Node.OuterXml;

		public IXMLDOMNode appendChild(IXMLDOMNode newChild) => Wrap(Node.AppendChild(Import(Node.OwnerDocument, newChild)));

		public IXMLDOMNodeList getElementsByTagName(string tagName) => new DOMNodeList(((XmlElement)Node).GetElementsByTagName(tagName));
	}

	internal class DOMNodeList : IXMLDOMNodeList
	{
		private readonly XmlNodeList list;

		internal DOMNodeList(XmlNodeList list) => this.list = list;

		public IXMLDOMNode this[int index] => DOMNode.Wrap(list[index]);

		public int length => list.Count;
	}
}
