/*
 * Wraps the XmlDocument of an outgoing message and serializes it in one of two ways: to a stream
 * as compact UTF-8 without a byte order mark, or into another XML writer under two nested
 * elements.
 */
using System.Runtime.InteropServices;
using System.Xml;


namespace valvivex.eRecept
{
  [ComVisible(false)]
  public class SuklMessageXml
  {
    public readonly XmlDocument xmlMessage;

    public SuklMessageXml(XmlDocument message) => this.xmlMessage = message;

    public void ToStream(System.IO.Stream stream)
    {
      XmlWriterSettings settings = new XmlWriterSettings();
      settings.Indent = false;
      settings.Encoding = (System.Text.Encoding) new System.Text.UTF8Encoding(false);
      using (XmlWriter writer = XmlWriter.Create(stream, settings))
        this.xmlMessage.WriteTo(writer);
    }

    public void ToXml(string elementName, XmlWriter w)
    {
      w.WriteStartElement(elementName);
      w.WriteStartElement("Xml");
      // Only the root element is copied, so the XML declaration and any other top-level nodes are
      // left out.
      this.xmlMessage.DocumentElement.WriteTo(w);
      w.WriteEndElement();
      w.WriteEndElement();
    }
  }
}
