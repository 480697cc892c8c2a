using System;
using System.Runtime.InteropServices.ComTypes;
using System.IO;
using System.Xml;
using System.Text;
using System.Runtime.InteropServices;

namespace valvivex.eRecept
{
	/// <summary>
	/// Metoda kovertuje IStream na Stream + pomcné metody
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public static class StreamConventor
	{

		/// <summary>
		/// Převádí string do outStream
		/// </summary>
		/// <param name="inString"></param>
		/// <param name="outStream">cilovej stúeam</param>
		public static void StringToIStream(System.Runtime.InteropServices.ComTypes.IStream outStream, string inString)
		{

			// Null and empty strings both become a zero-length write.
			byte[] inputDataByteArray = new byte[0];
			if (!string.IsNullOrEmpty(inString))
				inputDataByteArray = System.Text.Encoding.UTF8.GetBytes(inString);

			var inStream = new MemoryStream(inputDataByteArray);
			ToIStream(outStream, inStream.ToArray());
		}

		/// <summary>
		/// Převádí XmlDocument Do outStream
		/// </summary>
		/// <param name="inXml"></param>
		/// <param name="outStream">cilovej stúeam</param>
		public static void XmlDocumentToIStream(System.Runtime.InteropServices.ComTypes.IStream outStream, System.Xml.XmlDocument inXml)
		{
			var sourceAsString = inXml != null ? inXml.OuterXml : null;
			StringToIStream(outStream, sourceAsString);
		}

		/// <summary>
		/// Převádí byteARR do outStream
		/// </summary>
		/// <param name="data"></param>
		/// <param name="outStream">cilovej stúeam</param>
		public static void ToIStream(System.Runtime.InteropServices.ComTypes.IStream outStream, byte[] data)
		{
			// pokud se jedná o DOMDocument pak se bude používat metoda savetoDOMDocument
			// viz https://msdn.microsoft.com/en-us/library/ms761056(v=vs.85).aspx
			var XMLDOMManipulator = new XMLDOMDocumentManipulator(outStream);

			// An MSXML DOM document target is loaded through its own save method; any other
			// IStream gets the raw bytes.
			if (XMLDOMManipulator.IsXMLDOMDocumentSupported())
			{
				XMLDOMManipulator.SaveToXMLDOMDocument(data);
			}
			else
			{
				// The null pointer skips reporting the written byte count.
				outStream.Write(data, data.Length, IntPtr.Zero);
			}
		}

		/// <summary>
		/// Vraci obasah outStream jako string
		/// </summary>
		/// <param name="outStream">cilovej stúeam</param>
		/// <returns></returns>
		public static string toString(System.Runtime.InteropServices.ComTypes.IStream inStream)
		{
			// Yields null rather than throwing when the stream is null or not well-formed XML.
			return (ToXmlDocument(inStream))?.OuterXml.ToString();
		}

		/// <summary>
		/// Vraci obasah outStream jako XmlDocument
		/// </summary>
		/// <param name="outStream">cilovej stúeam</param>
		/// <returns></returns>
		public static XmlDocument ToXmlDocument(System.Runtime.InteropServices.ComTypes.IStream inStream)
		{
			XmlDocument doc = null;
			try
			{
				if (inStream != null)
				{
					using (XmlReader reader = XmlReader.Create(StreamAdaptor.CreateFromIStream(inStream)))
					{
						doc = new XmlDocument();
						doc.XmlResolver = null;
						doc.Load(reader);
					}
				}
			}
			catch (Exception e)
			{
				// Parse errors are only logged; callers get null and must check for it.
				TraceHelper.WriteLine(null, "*", "toXmlDocument", e);
				doc = null;
				// nepadame teprve kdu s necim umime pracovat
			}
			return doc;
		}

		///<summary>
		///Metoda Vraci XMLDOM document
		///</summary>
		public static IStream FromString(string source)
		{
			// The MSXML 6.0 document class (same CLSID as the ProgID Msxml2.DOMDocument.6.0).
			var program_id = new Type[] { typeof(NETMSXML2.DOMDocument60Class) };

			var stream = Activator.CreateInstance(program_id[0]) as IStream;

			if (!string.IsNullOrEmpty(source))
			{
				XmlDocument d = new XmlDocument();
				d.XmlResolver = null;
				// Parsing through XmlDocument first rejects malformed input before it reaches
				// MSXML and passes on a normalised string.
				d.LoadXml(source);
				program_id[0].InvokeMember("loadXML", System.Reflection.BindingFlags.InvokeMethod, null, stream, new object[] { d.OuterXml });
			}
			return stream;
		}
	}
}
