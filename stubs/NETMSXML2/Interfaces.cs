// Stand-in for the MSXML 6 COM interop assembly NETMSXML2: the DOM interfaces, with the members that the
// modules call. DOMDocument60 is created by `new` (its CoClass is DOMDocument60Class).
using System.Runtime.InteropServices;

namespace NETMSXML2
{
	[ComVisible(true)]
	[Guid("2933BF80-7B36-11D2-B20E-00C04F983E60")]
	public interface IXMLDOMNode
	{
		string xml { get; }
		IXMLDOMNode appendChild(IXMLDOMNode newChild);
	}

	[ComVisible(true)]
	[Guid("2933BF86-7B36-11D2-B20E-00C04F983E60")]
	public interface IXMLDOMElement : IXMLDOMNode
	{
		IXMLDOMNodeList getElementsByTagName(string tagName);
	}

	[ComVisible(true)]
	[Guid("2933BF82-7B36-11D2-B20E-00C04F983E60")]
	public interface IXMLDOMNodeList
	{
		IXMLDOMNode this[int index] { get; }
		int length { get; }
	}

	[ComVisible(true)]
	[Guid("2933BF81-7B36-11D2-B20E-00C04F983E60")]
	public interface IXMLDOMDocument : IXMLDOMNode
	{
		IXMLDOMElement documentElement { get; }
		bool load(object xmlSource);
		bool loadXML(string bstrXML);
		void save(object destination);
		IXMLDOMNodeList getElementsByTagName(string tagName);
	}

	/// <summary>The document as the modules name it (MSXML's DOMDocument).</summary>
	[ComVisible(true)]
	[Guid("F6D90F11-9C73-11D3-B32E-00C04F990BB4")]
	public interface DOMDocument : IXMLDOMDocument
	{
	}

	[ComImport]
	[Guid("2933BF96-7B36-11D2-B20E-00C04F983E60")]
	[CoClass(typeof(DOMDocument60Class))]
	public interface DOMDocument60 : IXMLDOMDocument
	{
	}
}
