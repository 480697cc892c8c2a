using System;
using System.Runtime.InteropServices.ComTypes;
using System.IO;
using System.Xml;
using valvivex.eNeschopenka;
using valvivex.eneschopenka.logger;

namespace valvivex.Tools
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
		public static void stringToIStream(System.Runtime.InteropServices.ComTypes.IStream outStream, string inString)
		{

			// Null and empty strings both become a zero-length write.
			byte[] inputDataByteArray = new byte[0];
			if (!string.IsNullOrEmpty(inString))
				inputDataByteArray = System.Text.Encoding.UTF8.GetBytes(inString);

			ToIStream(outStream, inputDataByteArray);
		}

		/// <summary>
		/// Převádí byteARR do outStream
		/// </summary>
		/// <param name="data"></param>
		/// <param name="outStream">cilovej stúeam</param>
		public static void ToIStream(System.Runtime.InteropServices.ComTypes.IStream outStream, byte[] data)
		{
			// pokud se jedná o DOMDocument pak se bude používat metoda savetoDOMDocument
			var XMLDOMManipulator = new XMLDOMDocumentManipulator(outStream);

			if (XMLDOMManipulator.IsXMLDOMDocumentSupported())
			{
				XMLDOMManipulator.SaveToXMLDOMDocument(data);
			}
			else
			{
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
					using (XmlReader reader = XmlReader.Create(new StreamAdaptor(inStream)))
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
				Logger.Exception(e, System.Reflection.MethodBase.GetCurrentMethod(), false);
				doc = null;
			}
			return doc;
		}
	}
}
