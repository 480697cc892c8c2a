/*
 * Holds a finished SOAP XmlDocument and writes it either to a request stream or into a diagnostic
 * XML export.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

namespace valvivex.eNeschopenka
{
	/// <summary>
	/// Request pro Web Service Ulozista
	/// </summary>
	[ComVisible(false)]
	public class CsszXmlWriter: System.IDisposable
	{
		public readonly XmlDocument xmlMessage;

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}

		public CsszXmlWriter(XmlDocument message)
		{
			xmlMessage = message;
		}

		/// <summary>
		/// Odešle zprávu do Webservice Ulozisť
		/// </summary>
		/// <param name="stream"></param>
		public void ToStream(Stream stream)
		{
			var xmlSettings = new XmlWriterSettings();
			xmlSettings.Indent = false;
			// Output is unindented UTF-8 without a byte-order mark. CloseOutput keeps its default
			// of false, so the caller's stream stays open after the writer is disposed and
			// flushed.
			xmlSettings.Encoding = new UTF8Encoding(false);

			using (var w = XmlWriter.Create(stream, xmlSettings))
			{
				xmlMessage.WriteTo(w);
			}
		}

		public void ToXml(string elementName, XmlWriter w)
		{
			// The document root is nested inside a Body-raw element.
			w.WriteStartElement("Body-raw");

			xmlMessage.DocumentElement.WriteTo(w);

			w.WriteEndElement();
		}
	}
}
